/*
 * Pairs a Column with an editable collection of ClassBreak entries; the constructor assigns both
 * through the setters, so a new instance already raises change notifications.
 * CopyFromStyleProperty copies either one by name from another ClassBreakStyle, sharing the
 * source's instances, and throws ArgumentException for any other source type.
 */
using System;
using System.Collections.ObjectModel;
using Core.Contract.Sector;
using ThinkGeo.Core;

namespace Core.Contract.Styles
{
    [Serializable]
    public class ClassBreakStyle : Style
    {
        private Collection<ClassBreak> _classBreaks;
        private Column _column;

        #region Constructors

        public ClassBreakStyle(Column column)
        {
            Column = column;
            ClassBreaks = new Collection<ClassBreak>();
        }

        #endregion Constructors

        #region Public Properties

        public Column Column
        {
            get { return _column; }
            set
            {
                if (value == _column) { return; }
                _column = value;
                OnPropertyChanged(StyleProperties.Column);
                RaisePropertyChanged(() => Column);
            }
        }

        public Collection<ClassBreak> ClassBreaks
        {
            get { return _classBreaks; }
            set
            {
                // RaisePropertyChanged fires only for a different collection instance, but
                // OnPropertyChanged below runs on every assignment, so reassigning the same
                // collection after editing it in place still signals StyleProperties.ClassBreaks.
                if (value != _classBreaks)
                {
                    _classBreaks = value;
                    RaisePropertyChanged(() => ClassBreaks);
                }
                OnPropertyChanged(StyleProperties.ClassBreaks);
            }
        }

        #endregion Public Properties

        public override void CopyFromStyleProperty(Style source, string propertyName)
        {
            var classBreakStyle = source as ClassBreakStyle;
            if (classBreakStyle == null) { throw new ArgumentException("Source style must be of type ClassBreakStyle", nameof(source)); }
            switch (propertyName)
            {
                case nameof(Column):
                    Column = classBreakStyle.Column;
                    break;
                case nameof(ClassBreaks):
                    // Always notifies through OnPropertyChanged, even when both styles already
                    // hold the same collection.
                    ClassBreaks = classBreakStyle.ClassBreaks;
                    break;
            }
        }
    }
}
