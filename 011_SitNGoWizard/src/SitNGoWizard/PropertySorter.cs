using System;
using System.Collections;
using System.ComponentModel;

namespace SitNGoWizard
{
	// Specifies the a property's sort order.
	[ AttributeUsage( AttributeTargets.Property ) ]
	public class PropertyOrderAttribute : Attribute
	{
		// Internal variable for the property order.
		private int _order;

		// Constructor.
		public PropertyOrderAttribute( int order )
		{
			// Lower values sort first; properties without this attribute are treated as 0.
			_order = order;
		}

		public int Order
		{
			get { return _order; }
		}
	}

	// Holds Name,Order pair and causes sort of Property names by their specified Order.
	public class PropertyOrderPair : IComparable {
		private int _order;
		private string _name;

		public string Name
		{
			get { return _name; }
		}

		public PropertyOrderPair( string name, int order )
		{
			_order = order;
			_name = name;
		}

		/// <summary>
		/// Orders pairs by ascending order value and breaks ties by culture-aware name comparison.
		/// So (-1,"Z") comes before (0,"A"), and (0,"A") comes before (0,"B"). obj must be a
		/// PropertyOrderPair or the cast throws.
		/// </summary>
		public int CompareTo( object obj )
		{
			int objOrder = ((PropertyOrderPair)obj)._order;

			if ( objOrder == _order )
			{
				// If properties have same order, return alphabetical comparison.
				string objName = ((PropertyOrderPair)obj)._name;
				return string.Compare( _name, objName );
			}
			else if ( objOrder > _order )
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
	}

	/// <summary>
	/// Type converter that makes the property grid list properties in PropertyOrderAttribute order
	/// instead of alphabetically.
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			return true;
		}
		
		public override PropertyDescriptorCollection GetProperties( ITypeDescriptorContext context, object value, System.Attribute [] attributes )
		{
			// Passing the attribute filter keeps the same property set the grid would otherwise
			// show; this method only changes the order.
			PropertyDescriptorCollection propCollection = TypeDescriptor.GetProperties( value, attributes );

			// Create an array list for values and the PropertyOrderPair objects.
			ArrayList orderedProperties = new ArrayList();

			foreach ( PropertyDescriptor descriptor in propCollection )
			{
				Attribute attr = descriptor.Attributes[ typeof( PropertyOrderAttribute ) ];

				if ( attr != null )
				{
					PropertyOrderAttribute poAttr = (PropertyOrderAttribute)attr;
					orderedProperties.Add( new PropertyOrderPair( descriptor.Name, poAttr.Order ) );
				}
				else
				{
					// Properties without an explicit order get order 0.
					orderedProperties.Add(
						new PropertyOrderPair( descriptor.Name, 0 ) );
				}
			}

			// Sort the OrderedPairs array list.
			orderedProperties.Sort();

			// PropertyDescriptorCollection.Sort takes names, so the sorted pairs are reduced to
			// their names in sequence.
			ArrayList namePropertiesInOrder = new ArrayList();
			foreach (PropertyOrderPair orderPair in orderedProperties)
			{
				namePropertiesInOrder.Add(orderPair.Name);
			}

			// Pass the ArrayList as a string into the Sort method.
			return propCollection.Sort( (string[])namePropertiesInOrder.ToArray(typeof(string)) );
		}
	}
}
