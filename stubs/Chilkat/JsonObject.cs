// Stand-in for Chilkat's JSON object (Chilkat.JsonObject), kept in a Newtonsoft JObject.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Chilkat
{
    public partial class JsonObject
    {
        private readonly JObject json = new JObject();

        /// <summary>Sets the string member at the path to the builder's text.</summary>
        public bool UpdateSb(string jsonPath, StringBuilder sb)
        {
            this.json[jsonPath] = sb.GetAsString();
            return true;
        }

        /// <summary>The JSON text (compact, as Chilkat's Emit gives it).</summary>
        public override string ToString()
        {
            return this.json.ToString(Formatting.None);
        }
    }
}
