using Quabevel;
using LucamProperty = Quabevel.USB.dll.LucamProperty;

namespace GetRanges
{
    /// <summary>
    /// One row of a property page: the property code, its label, and the value, range and default read from the camera.
    /// </summary>
    public struct CameraPropertiesRanges
    {
        public LucamProperty Property;
        public string Name;
        public float Value;
        public Range<float> MinMax;
        public float DefaultValue;

        public CameraPropertiesRanges(LucamProperty property, string name) : this()
        {
            Property = property;
            Name = name;
        }
    }

    /// <summary>
    /// One tab page: its title and its rows.
    /// </summary>
    public struct CameraPropertyPages
    {
        public string Name;
        public CameraPropertiesRanges[] Arrays;

        public CameraPropertyPages(string name, CameraPropertiesRanges[] arrays)
        {
            Name = name;
            Arrays = arrays;
        }
    }
}
