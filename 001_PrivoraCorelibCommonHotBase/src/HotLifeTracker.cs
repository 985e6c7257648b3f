/*
 * Tracks an object's life span as a birth time and a death time, with DateTime.MinValue as the
 * death time of an object still alive. Birth is set at construction and RegisterDeath stamps the
 * death once. The alive time, the alive status and a Humanizer-formatted duration are worked out
 * from the pair on demand for state and text output. Each constructor, and so also a deep clone,
 * assigns a fresh Id, while equality compares only the two times.
 */
using Humanizer;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Privora.Corelib.Common.HotBase
{
    public class HotLifeTracker : HotModel
    {
        public HotLifeTracker() : base(Guid.NewGuid())
        {
            BirthTime = DateTime.Now;
            DeathTime = DateTime.MinValue;
        }

        public HotLifeTracker(DateTime birthTime) : base(Guid.NewGuid())
        {
            // MinValue is reserved as the unset marker and a future birth is rejected, so a
            // constructed tracker has a real birth time that is not in the future.
            if (birthTime == DateTime.MinValue || birthTime == DateTime.MaxValue || birthTime > DateTime.Now)
            {
                throw new ArgumentOutOfRangeException(nameof(birthTime));
            }

            BirthTime = birthTime;
            DeathTime = DateTime.MinValue;
        }

        public HotLifeTracker(DateTime birthTime, DateTime deathTime) : this(birthTime)
        {
            if (deathTime == DateTime.MinValue || deathTime == DateTime.MaxValue || deathTime > DateTime.Now)
            {
                throw new ArgumentOutOfRangeException(nameof(deathTime));
            }

            DeathTime = deathTime;
        }

        private DateTime BirthTime { get; set; }

        private DateTime DeathTime { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as HotLifeTracker, x => x.GetBirthTime() == GetBirthTime() && x.GetDeathTime() == GetDeathTime());
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override IEnumerable<HotParam> GetState()
        {
            var baseState = base.GetState();
            var state = CombineStates(baseState, new List<HotParam>
            {
                new HotParam(nameof(BirthTime), GetBirthTime()),
                new HotParam(nameof(DeathTime), GetDeathTime()),
                new HotParam("ALiveTime", GetALiveTime().Humanize()),
                new HotParam("IsObjectAlive", IsObjectAlive())
            });

            return state;
        }

        public override string ToString()
        {
            var isAlive = (IsObjectAlive()) ? $"{nameof(IsObjectAlive)}: {IsObjectAlive()}" : $"{nameof(DeathTime)}: {GetDeathTime()}";
            isAlive += $" AliveTime: {GetALiveTime().Humanize()}";
            return $"{nameof(BirthTime)}: {GetBirthTime()} , {isAlive}";
        }

        protected override HotModel PerformClone()
        {
            return MemberwiseClone() as HotLifeTracker;
        }

        protected override HotModel PerformDeepClone()
        {
            // Chooses the constructor by the marker, because the two-time constructor rejects
            // MinValue as a death time.
            if (DeathTime != DateTime.MinValue)
            {
                return new HotLifeTracker(BirthTime, DeathTime);
            }
            else
            {
                return new HotLifeTracker(BirthTime);
            }
        }

        public TimeSpan GetALiveTime()
        {
            // Example: born at 10:00 and died at 10:30 gives 30 minutes. While the object is still
            // alive, the span keeps growing with the clock.
            if (DeathTime == DateTime.MinValue)
            {
                return DateTime.Now - BirthTime;
            }
            else
            {
                return DeathTime - BirthTime;
            }
        }

        public DateTime GetBirthTime()
        {
            return BirthTime;
        }

        public DateTime GetDeathTime()
        {
            return DeathTime;
        }

        public bool IsObjectAlive()
        {
            // The birth check cannot fail for trackers built by these constructors, so this in
            // effect reports whether RegisterDeath or the two-time constructor has set a death.
            return DeathTime == DateTime.MinValue && BirthTime != DateTime.MinValue;
        }

        public DateTime RegisterDeath()
        {
            // Only the first call stamps the time; later calls return that same time, so repeated
            // calls are harmless.
            if (DeathTime == DateTime.MinValue)
            {
                DeathTime = DateTime.Now;
            }

            return DeathTime;
        }
    }
}
