// Stands in for ThinkGeo.Core's ZoomLevelSet and ZoomLevel: the table of twenty scales, with the
// styles each level carries (which are not drawn here).
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace ThinkGeo.Core
{
    /// <summary>
    /// A level's styles also apply to the levels up to this one; the value is the level number.
    /// </summary>
    public enum ApplyUntilZoomLevel
    {
        None = 0,
        Level01 = 1,
        Level02 = 2,
        Level03 = 3,
        Level04 = 4,
        Level05 = 5,
        Level06 = 6,
        Level07 = 7,
        Level08 = 8,
        Level09 = 9,
        Level10 = 10,
        Level11 = 11,
        Level12 = 12,
        Level13 = 13,
        Level14 = 14,
        Level15 = 15,
        Level16 = 16,
        Level17 = 17,
        Level18 = 18,
        Level19 = 19,
        Level20 = 20
    }

    public class ZoomLevel
    {
        public ZoomLevel(double scale)
        {
            Scale = scale;
            CustomStyles = new Collection<Style>();
        }

        public double Scale { get; set; }

        public string Name { get; set; }

        public PointStyle DefaultPointStyle { get; set; }

        public LineStyle DefaultLineStyle { get; set; }

        public AreaStyle DefaultAreaStyle { get; set; }

        public TextStyle DefaultTextStyle { get; set; }

        public Collection<Style> CustomStyles { get; }

        public ApplyUntilZoomLevel ApplyUntilZoomLevel { get; set; }
    }

    public class ZoomLevelSet
    {
        /// <summary>
        /// Level 1 shows the whole world at about 1:590,591,790 (256-pixel tiles at 96 dpi); each
        /// next level halves the scale.
        /// </summary>
        public ZoomLevelSet()
            : this(Enumerable.Range(0, 20).Select(i => new ZoomLevel(590591790.0 / Math.Pow(2, i))).ToArray())
        {
        }

        private ZoomLevelSet(ZoomLevel[] levels)
        {
            var i = 0;
            ZoomLevel01 = levels[i++];
            ZoomLevel02 = levels[i++];
            ZoomLevel03 = levels[i++];
            ZoomLevel04 = levels[i++];
            ZoomLevel05 = levels[i++];
            ZoomLevel06 = levels[i++];
            ZoomLevel07 = levels[i++];
            ZoomLevel08 = levels[i++];
            ZoomLevel09 = levels[i++];
            ZoomLevel10 = levels[i++];
            ZoomLevel11 = levels[i++];
            ZoomLevel12 = levels[i++];
            ZoomLevel13 = levels[i++];
            ZoomLevel14 = levels[i++];
            ZoomLevel15 = levels[i++];
            ZoomLevel16 = levels[i++];
            ZoomLevel17 = levels[i++];
            ZoomLevel18 = levels[i++];
            ZoomLevel19 = levels[i++];
            ZoomLevel20 = levels[i++];
        }

        public ZoomLevel ZoomLevel01 { get; }

        public ZoomLevel ZoomLevel02 { get; }

        public ZoomLevel ZoomLevel03 { get; }

        public ZoomLevel ZoomLevel04 { get; }

        public ZoomLevel ZoomLevel05 { get; }

        public ZoomLevel ZoomLevel06 { get; }

        public ZoomLevel ZoomLevel07 { get; }

        public ZoomLevel ZoomLevel08 { get; }

        public ZoomLevel ZoomLevel09 { get; }

        public ZoomLevel ZoomLevel10 { get; }

        public ZoomLevel ZoomLevel11 { get; }

        public ZoomLevel ZoomLevel12 { get; }

        public ZoomLevel ZoomLevel13 { get; }

        public ZoomLevel ZoomLevel14 { get; }

        public ZoomLevel ZoomLevel15 { get; }

        public ZoomLevel ZoomLevel16 { get; }

        public ZoomLevel ZoomLevel17 { get; }

        public ZoomLevel ZoomLevel18 { get; }

        public ZoomLevel ZoomLevel19 { get; }

        public ZoomLevel ZoomLevel20 { get; }

        /// <summary>
        /// The set's own level objects, from level 1 to level 20.
        /// </summary>
        public Collection<ZoomLevel> GetZoomLevels()
        {
            return new Collection<ZoomLevel> { ZoomLevel01, ZoomLevel02, ZoomLevel03, ZoomLevel04, ZoomLevel05, ZoomLevel06, ZoomLevel07, ZoomLevel08, ZoomLevel09, ZoomLevel10, ZoomLevel11, ZoomLevel12, ZoomLevel13, ZoomLevel14, ZoomLevel15, ZoomLevel16, ZoomLevel17, ZoomLevel18, ZoomLevel19, ZoomLevel20 };
        }

        /// <summary>
        /// The level whose scale is nearest to the scale of the extent drawn on the given width.
        /// </summary>
        public ZoomLevel GetZoomLevel(RectangleShape worldExtent, double screenWidth, GeographyUnit worldExtentUnit, float dpi)
        {
            var scale = MapUtil.GetScale(worldExtentUnit, worldExtent, screenWidth, 0, dpi);
            return GetZoomLevels().OrderBy(l => Math.Abs(l.Scale - scale)).First();
        }

        public ZoomLevelSet Clone()
        {
            return new ZoomLevelSet(GetZoomLevels().Select(l =>
            {
                var level = new ZoomLevel(l.Scale)
                {
                    Name = l.Name,
                    DefaultPointStyle = l.DefaultPointStyle,
                    DefaultLineStyle = l.DefaultLineStyle,
                    DefaultAreaStyle = l.DefaultAreaStyle,
                    DefaultTextStyle = l.DefaultTextStyle,
                    ApplyUntilZoomLevel = l.ApplyUntilZoomLevel
                };
                foreach (var style in l.CustomStyles)
                    level.CustomStyles.Add(style);
                return level;
            }).ToArray());
        }
    }
}
