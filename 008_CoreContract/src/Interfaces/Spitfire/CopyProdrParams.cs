/*
 * Read-only bundle of a source project id, the selected Spitfire items and a SpitfireExtensions
 * value, passed around as one argument.
 */
using System.Collections.Generic;
using Core.Common.Enumerations;
using Core.Contract.Spitfire.DataTransferObjects;

namespace Core.Contract.Interfaces.Spitfire
{
    public class CopyProdrParams
    {
        private readonly string _fromProjectId;
        private readonly IEnumerable<SpitfireItemContract> _selectedItems;
        private readonly SpitfireExtensions _spitfireExtensions;

        /// <summary>
        /// The references are stored as given. SelectedItems is not copied, so a lazy sequence is
        /// re-evaluated on each enumeration, and later changes to a backing collection show
        /// through.
        /// </summary>
        public CopyProdrParams(string fromProjectId, IEnumerable<SpitfireItemContract> selectedItems, SpitfireExtensions spitfireExtensions)
        {
            _fromProjectId = fromProjectId;
            _selectedItems = selectedItems;
            _spitfireExtensions = spitfireExtensions;
        }

        public string FromProjectId
        {
            get { return _fromProjectId; }
        }

        public IEnumerable<SpitfireItemContract> SelectedItems
        {
            get { return _selectedItems; }
        }

        public SpitfireExtensions SpitfireExtensions
        {
            get { return _spitfireExtensions; }
        }
    }
}
