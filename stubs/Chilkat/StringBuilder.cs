// Stand-in for Chilkat's string builder (Chilkat.StringBuilder): text that can be encoded in place.
using System;
using System.Text;

namespace Chilkat
{
    public partial class StringBuilder
    {
        private readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        internal bool Append(string value)
        {
            this.text.Append(value);
            return true;
        }

        internal void Clear()
        {
            this.text.Clear();
        }

        internal string GetAsString()
        {
            return this.text.ToString();
        }

        /// <summary>Replaces the text by its bytes in the charset, encoded (base64).</summary>
        public bool Encode(string encoding, string charset)
        {
            if (!string.Equals(encoding, "base64", StringComparison.OrdinalIgnoreCase))
                return false;
            string encoded = Convert.ToBase64String(Encoding.GetEncoding(charset).GetBytes(this.text.ToString()));
            this.text.Clear().Append(encoded);
            return true;
        }

        public override string ToString()
        {
            return this.text.ToString();
        }
    }
}
