namespace Core.Contract.Spitfire.ObservableObjects
{
    /// <summary>
    /// The editable header fields (name, description, active flag) of a stored item.
    /// </summary>
    public class SpitfirerHeaderInformation
    {
    }

    /// <summary>
    /// The road edit wizard's state: which features and which speeds to change.
    /// </summary>
    public class RoadEditWizardSourceModel
    {
    }
}
