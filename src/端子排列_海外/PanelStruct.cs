/*
 * Bundles a panel's functional assignment, plant and description into one value.
 */
namespace Eplan.EplAddin.Addin1.端子排列_海外
{
    public struct PanelStruct
    {
        public string Functionalassignment;
        public string Plant;
        public string Description { get; set; }
    }
}
