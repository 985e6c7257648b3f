/*
 * Wraps a road network feature contract for editing, showing its direction code as a one-way flag
 * and as per-direction 0/1 values, and copying speed settings from a chosen road type into it.
 * Assigning the contract rebuilds the list of its restrictions that are not one-way instructions.
 * Each of those restrictions is then linked to the neighbouring road links. That linking reads
 * NeighboursRoadLinks at assignment time, so the neighbour list has to be set before the contract.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using AutoMapper;
using Microsoft.SqlServer.Types;
using PropertyChanged;
using ThinkGeo.Core;

namespace Core.Contract.Spitfire
{
    public class RoadNetworkFeaturePropertiesModel : INotifyPropertyChanged
    {
        /// <summary>
        /// True whenever the direction is anything but Both. Setting true on a two-way feature
        /// picks BtoA and setting false restores Both. Setting the value it already reports changes
        /// nothing, so an AtoB feature stays AtoB when set to true.
        /// </summary>
        public bool IsOneWay
        {
            get => RoadNetworkFeatureContract.Direction != (int)Spitfire.Direction.Both;
            set
            {
                if (IsOneWay == value) { return; }
                RoadNetworkFeatureContract.Direction = value == false
                    ? (int)Direction.Both
                    : (int)Direction.BtoA;
            }
        }

        private RoadTypeContract _selectedRoadType;

        /// <summary>
        /// Reads 1 only when the direction is exactly AtoB, otherwise 0. A write that differs from
        /// the current reading switches the direction to AtoB; for example, writing 1 while it
        /// reads 0 gives AtoB.
        /// </summary>
        public int AtoB
        {
            get => RoadNetworkFeatureContract.Direction == (int)Direction.AtoB ? 1 : 0;
            set
            {
                if (AtoB == value) { return; }
                RoadNetworkFeatureContract.Direction = (int)Direction.AtoB;
            }
        }

        /// <summary>
        /// Mirrors AtoB for the BtoA direction; writing 1 while it reads 0 sets BtoA.
        /// </summary>
        public int BtoA
        {
            get => RoadNetworkFeatureContract.Direction == (int)Direction.BtoA ? 1 : 0;
            set
            {
                if (BtoA == value) { return; }
                RoadNetworkFeatureContract.Direction = (int)Direction.BtoA;
            }
        }

        /// <summary>
        /// Handed to every mapped restriction when the contract is assigned, so it must already be
        /// populated at that point.
        /// </summary>
        public List<Pair<int, Tuple<string, string, MultilineShape, int>>> NeighboursRoadLinks { get; set; }

        public Mode Mode { get; set; }

        public ObservableCollection<RoadNetworkFeatureRestrictionPropertiesModel> NotOneWayRestrictions { get; set; }

        public RoadNetworkFeatureRestrictionPropertiesModel SelectedNotOneWayRestriction { get; set; }

        public int RoadNetworkId { get; set; }

        private RoadNetworkFeatureContract _roadNetworkFeatureContract;

        public RoadNetworkFeatureContract RoadNetworkFeatureContract
        {
            get => _roadNetworkFeatureContract;
            set
            {
                // Reassigning the same contract skips the rebuild, so restriction view models and
                // their selections survive.
                if (Equals(_roadNetworkFeatureContract, value)) return;
                _roadNetworkFeatureContract = value;
                if (_roadNetworkFeatureContract.RoadNetworkFeatureRestrictions != null)
                {
                    // Maps members of the restriction contract onto the view model by matching
                    // names; the mapper is built again on every assignment.
                    var mapper = new MapperConfiguration(c => c.CreateMap<RoadNetworkFeatureRestrictionContract, RoadNetworkFeatureRestrictionPropertiesModel>()).CreateMapper();
                    // One-way instructions are left out, so this list holds only the other
                    // restriction kinds.
                    var items = _roadNetworkFeatureContract.RoadNetworkFeatureRestrictions.Where(r => r.Instruction.Value != (int)RoadNetworkFeatureRestrictionParameter.Instruction.OneWay);
                    NotOneWayRestrictions = mapper.Map<IEnumerable<RoadNetworkFeatureRestrictionContract>, ObservableCollection<RoadNetworkFeatureRestrictionPropertiesModel>>(items);
                    foreach (var restriction in NotOneWayRestrictions)
                    {
                        // Each restriction shares this same list instance, so later changes to its
                        // contents are visible to them, but replacing the property afterwards is
                        // not.
                        restriction.AllNeighboursRoadLinks = NeighboursRoadLinks;
                        if (restriction.SecondLinkId != null)
                        {
                            // Preselects the neighbour whose Key equals SecondLinkId;
                            // FirstOrDefault yields the default pair when none matches.
                            restriction.SelectedNeighboursRoadLinkId = restriction.NeighboursRoadLinkIds.FirstOrDefault(rr => rr.Key == restriction.SecondLinkId);
                        }
                    }
                }
            }
        }

        public ObservableCollection<RoadTypeContract> RoadTypes { get; set; }

        public RoadTypeContract SelectedRoadType
        {
            get => _selectedRoadType;
            set
            {
                if (Equals(_selectedRoadType, value)) { return; }
                _selectedRoadType = value;
                // A null selection is stored, but the contract's speeds keep their previous
                // values.
                if (value == null) { return; }
                // Copies each forward and reverse speed from the road type, overwriting any values
                // edited on the contract.
                RoadNetworkFeatureContract.CarSpeed = value.CarSpeed;
                RoadNetworkFeatureContract.ReverseCarSpeed = value.ReverseCarSpeed;
                RoadNetworkFeatureContract.CarSpeed = value.CarSpeed;
                RoadNetworkFeatureContract.ReverseCarSpeed = value.ReverseCarSpeed;
                RoadNetworkFeatureContract.Car2 = value.Car2;
                RoadNetworkFeatureContract.RevCar2 = value.RevCar2;
                RoadNetworkFeatureContract.Car3 = value.Car3;
                RoadNetworkFeatureContract.RevCar3 = value.RevCar3;
                RoadNetworkFeatureContract.Car4 = value.Car4;
                RoadNetworkFeatureContract.RevCar4 = value.RevCar4;
                RoadNetworkFeatureContract.Car5 = value.Car5;
                RoadNetworkFeatureContract.RevCar5 = value.RevCar5;
                RoadNetworkFeatureContract.Car6 = value.Car6;
                RoadNetworkFeatureContract.RevCar6 = value.RevCar6;
                RoadNetworkFeatureContract.CycleSpeed = value.CycleSpeed;
                RoadNetworkFeatureContract.ReverseCycleSpeed = value.ReverseCycleSpeed;
                RoadNetworkFeatureContract.WalkSpeed = value.WalkSpeed;
                RoadNetworkFeatureContract.ReverseWalkSpeed = value.ReverseWalkSpeed;
            }
        }

        public SqlGeometry Location { get; set; }

        public RoadNetworkFeaturePropertiesModel()
        {
            Mode = Mode.Edit;
            // Assigned through the property, so the restriction rebuild also runs for this initial
            // contract.
            RoadNetworkFeatureContract = new RoadNetworkFeatureContract();
            RoadTypes = new ObservableCollection<RoadTypeContract>();
        }

        /// <summary>
        /// Keeps subscribed handlers out of binary serialization of the model.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
