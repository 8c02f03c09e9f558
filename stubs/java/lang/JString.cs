// Stand-in for java.lang.String's static side: valueOf and new String(byte[]).
using System.Globalization;
using System.Text;

namespace java.lang
{
    public static class JString
    {
        public static string ValueOf(int i)
        {
            return i.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Java's valueOf(Object): "null" for null, else the object's text.</summary>
        public static string ValueOf(object obj)
        {
            return obj == null ? "null" : System.Convert.ToString(obj, CultureInfo.InvariantCulture);
        }

        /// <summary>new String(bytes): the bytes read as UTF-8.</summary>
        public static string New(byte[] bytes)
        {
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
