// Stand-in for the Chartboost SDK: a named ad location (equal names are equal locations) and the reason an ad failed.
namespace ChartboostSDK
{
    public class CBLocation
    {
        private string m_name;

        private CBLocation(string name)
        {
            m_name = name;
        }

        public static CBLocation locationFromName(string name)
        {
            return new CBLocation(name);
        }

        public override bool Equals(object obj)
        {
            CBLocation other = obj as CBLocation;
            return other != null && other.m_name == m_name;
        }

        public override int GetHashCode()
        {
            return m_name == null ? 0 : m_name.GetHashCode();
        }

        public override string ToString()
        {
            return m_name;
        }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }
}
