/*
 * Property attribute that stores resource keys for a property's display name and description, and
 * whose getters translate those keys through the shared ResourceManager in Resources each time
 * they are read, so the text follows the culture in effect at that moment.
 */
using System;

namespace SitNGoWizard.Localization
{
    #region GlobalizedPropertyAttribute Class
    [AttributeUsage( AttributeTargets.Property, AllowMultiple = false, Inherited= true )]
    public class GlobalizedPropertyAttribute : Attribute
    {
        private string _resourceName = "";
        private string _resourceDescription = "";
        private string _resourceTable = "";

        public GlobalizedPropertyAttribute(string name)
        {
            _resourceName = name;
        }

        public string Name
        {
            get
            {
                // Reads through the manager directly rather than Resources.GetString, so a missing
                // key yields null here instead of a marked placeholder.
                return Resources.Instance.GetString(_resourceName);
            }
            set
            {
                _resourceName = value;
            }
        }
        public string Description
        {
            get
            {
                return Resources.Instance.GetString(_resourceDescription);
            }
            set
            {
                _resourceDescription = value;
            }
        }
        public string Table
        {
            get
            {
                return _resourceTable;
            }
            set
            {
                _resourceTable = value;
            }
        }
    }
    #endregion
}
