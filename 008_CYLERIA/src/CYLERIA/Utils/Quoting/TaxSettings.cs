/*
 * Describes one named tax with a numeric value and an enabled switch.
 */
namespace CYLERIA.Utils.Quoting
{
    public class TaxSettings
    {
        public string Name { get; set; }
        public float Value { get; set; }
        public bool Enabled { get; set; }
    }
}
