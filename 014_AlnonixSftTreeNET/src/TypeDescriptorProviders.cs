/*
 * Filters which ItemClass properties TypeDescriptor exposes. A property carrying a UsageAttribute
 * is dropped unless its location equals the item's UsageLocation, and properties without the
 * attribute always stay. The provider wraps the default descriptor in a new ItemTypeDescriptor on
 * each request, and both GetProperties overloads pass the base result through UpdateProperties.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace Alnonix.SftTreeNET
{
	#region UsageAttribute

	internal class UsageAttribute : Attribute
	{
		private readonly UsageLocationEnum m_Usage;

		internal UsageAttribute(UsageLocationEnum usage)
		{
			m_Usage = usage;
		}

		internal UsageLocationEnum Usage
		{
			get
			{
				return m_Usage;
			}
		}
	}


	#endregion UsageAttribute
	#region Item TypeDescriptors

	internal class ItemTypeDescriptorProvider : TypeDescriptionProvider
	{
		private ICustomTypeDescriptor td;

		/// <summary>
		/// Chains to the provider currently registered for ItemClass, so base lookups go to it.
		/// </summary>
		public ItemTypeDescriptorProvider() : this(TypeDescriptor.GetProvider(typeof(ItemClass))) {}
		public ItemTypeDescriptorProvider(TypeDescriptionProvider parent) : base(parent) {}
		public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
		{
			// The td field is overwritten on every call, and each call returns a new wrapper.
			td = base.GetTypeDescriptor(objectType, instance);
			td = new ItemTypeDescriptor(td, instance);
			return td;
		}
	}


	internal class ItemTypeDescriptor : CustomTypeDescriptor
	{
		private ItemClass m_Item;
		
		public ItemTypeDescriptor(ICustomTypeDescriptor parent, object o) : base(parent) 
		{
			// A type-level query passes no instance, so m_Item stays null and UpdateProperties
			// returns the collection unchanged.
			if(o!=null) 
			{
				m_Item = (ItemClass)o;
			}
		}

		public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) 
		{
			PropertyDescriptorCollection pc = base.GetProperties(attributes);
			pc = UpdateProperties(pc);
			return pc;
		}


		public override PropertyDescriptorCollection GetProperties() 
		{
			PropertyDescriptorCollection pc = base.GetProperties();
			pc = UpdateProperties(pc);
			return pc;
		}


		private PropertyDescriptorCollection UpdateProperties(PropertyDescriptorCollection pc)
		{
			if(m_Item==null)
				return pc;

			UsageLocationEnum l = m_Item.UsageLocation;

			// Removals go to a copy so the loop over pc is not disturbed.
			System.Collections.ArrayList list = new System.Collections.ArrayList(pc);
			// Check all the properties
			foreach(PropertyDescriptor p in pc) 
			{
				AttributeCollection ac = p.Attributes;
				foreach(Attribute a in ac) 
				{
					if(a is UsageAttribute) 
					{
						UsageAttribute ua = (UsageAttribute)a;
						// A mismatching attribute removes the property and stops checking its
						// other attributes.
						if(ua.Usage!=l)
						{
							list.Remove(p);
							break;
						}
					}
				}
			}

			// The remaining descriptors form a new collection, leaving the base result untouched.
			PropertyDescriptor[] ar = new PropertyDescriptor[list.Count];
			list.CopyTo(ar);
			PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(ar);
			return pdc;
		}
	}


	#endregion Item TypeDescriptors
}
