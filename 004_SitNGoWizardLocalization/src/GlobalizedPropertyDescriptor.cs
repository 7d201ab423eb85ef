/*
 * Wraps an existing property descriptor so that property-grid labels come out translated, while
 * all value, type and reset calls forward unchanged to the wrapped descriptor. The category is
 * looked up in the supplied ResourceManager on every read. The display name and description come
 * from a GlobalizedPropertyAttribute on the wrapped property and are cached after the first
 * non-empty result.
 */
using System;
using System.ComponentModel;
using System.Resources;

namespace SitNGoWizard.Localization
{
    public class GlobalizedPropertyDescriptor : PropertyDescriptor
    {
        private PropertyDescriptor basePropertyDescriptor;

        /// <summary>
        /// Passing the wrapped descriptor to the base constructor copies its name and attributes,
        /// so base members that are not overridden still describe the same property.
        /// </summary>
        public GlobalizedPropertyDescriptor(PropertyDescriptor basePropertyDescriptor, ResourceManager resourceManager) : base(basePropertyDescriptor)
        {
            this.basePropertyDescriptor = basePropertyDescriptor;
            m_resourceManager = resourceManager;
        }

        #region frequently used overridden methods
        public override bool CanResetValue(object component)
        {
            return basePropertyDescriptor.CanResetValue(component);
        }

        public override Type ComponentType
        {
            get { return basePropertyDescriptor.ComponentType; }
        }

        private string localizedCategory = String.Empty;
        public override string Category
        {
            get
            {
                // The key always ends up as the wrapped category. For example, "Layout" shows the
                // resource string named "Layout" if one exists and "Layout" otherwise; the field
                // only keeps the last computed value.
                String key = String.Empty;
                if (key.Length == 0) key = basePropertyDescriptor.Category;

                String keyResults = m_resourceManager.GetString(key);
                localizedCategory = (keyResults != null) ? keyResults : basePropertyDescriptor.Category;

                return localizedCategory;
            }
        }

        private string _displayName = String.Empty;
        public override string DisplayName
        {
            get
            {
                // Once a non-empty name is found, the attribute scan is skipped; if every source
                // gives an empty name, the scan runs again on each read.
                if (String.Empty != _displayName)
                    return _displayName;

                foreach (Attribute attribute in basePropertyDescriptor.Attributes)
                {
                    // Only an attribute of exactly this type matches, not a derived type, and only
                    // the first match is used.
                    if (attribute.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        _displayName = ((GlobalizedPropertyAttribute)attribute).Name;
                        break;
                    }
                }

                if ((_displayName == null) || (0 == _displayName.Length))
                    _displayName = basePropertyDescriptor.DisplayName;

                return _displayName;
            }
        }

        private string _displayDescription = String.Empty;
        public override string Description
        {
            get
            {
                if (String.Empty != _displayDescription)
                    return _displayDescription;

                foreach (Attribute attribute in basePropertyDescriptor.Attributes)
                {
                    if (attribute.GetType().Equals(typeof(GlobalizedPropertyAttribute)))
                    {
                        _displayDescription = ((GlobalizedPropertyAttribute)attribute).Description;
                        break;
                    }
                }

                if ((_displayDescription == null) || (0 == _displayDescription.Length))
                    _displayDescription = basePropertyDescriptor.DisplayName + @"Description";

                return _displayDescription;
            }
        }

        public override object GetValue(object component)
        {
            try
            {
                object propValue = basePropertyDescriptor.GetValue(component);
            }
            catch (Exception exc)
            {
                Console.WriteLine(exc.Message);
            }
            // default back to base implementation.
            return basePropertyDescriptor.GetValue(component);
        }

        public override bool IsReadOnly
        {
            get { return basePropertyDescriptor.IsReadOnly; }
        }

        public override string Name
        {
            get { return basePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return basePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            basePropertyDescriptor.ResetValue(component);
        }

        public override bool ShouldSerializeValue(object component)
        {
            return basePropertyDescriptor.ShouldSerializeValue(component);
        }

        public override void SetValue(object component, object value)
        {
            basePropertyDescriptor.SetValue(component, value);
        }

        #endregion


        #region resource manager

        /// <summary>
        /// Set only by the constructor and read only by Category; a null manager makes that getter
        /// throw.
        /// </summary>
        protected ResourceManager m_resourceManager;

        #endregion
    }
}
