using System;
using System.Collections;
using System.ComponentModel;

namespace ReportManager
{
	//This is a typed collection and is used to hold a list of properties 
	//in a PropertyGrid control.
	
	internal class PropertyTable : CollectionBase, ICustomTypeDescriptor 
	{
		public override string ToString()
		{
			return "PropertyTable";
		}

		//Implement a list interface
		internal object GetData(string name)
		{
			foreach(PropertySpec item in List)
			{
				if (item.Name == name)
					return item.Value;
			}		
			// Null means either no entry has this name or the entry's value is null. Callers
			// cannot tell which.
			return null;
		}

		internal object GetData(string category, string name)
		{
			foreach(PropertySpec item in List)
			{
				if (item.Category == category && item.Name == name)
					return item.Value;
			}		
			return null;
		}

		internal object GetExtendData(string category, string name)
		{
			foreach(PropertySpec item in List)
			{
				if (item.Category == category && item.Name == name)
					return item.ExtendData;
			}		
			return null;
		}

		internal void SetExtendData(string category, string name, object data)
		{
			foreach(PropertySpec item in List)
			{
				// Every matching entry is updated here. The getters return only the first match,
				// so duplicates are all written but only the first is read.
				if (item.Category == category && item.Name == name)
					item.ExtendData = data;
			}		
		}

		internal void SetData(string name, object data)
		{
			foreach(PropertySpec item in List)
			{
				if (item.Name == name)
					 item.Value = data;
			}		
		}

		internal void SetData(string category, string name, object data)
		{
			foreach(PropertySpec item in List)
			{
				if (item.Category == category && item.Name == name)
					 item.Value = data;
			}		
		}

		internal void ChangeLanguage(int i, string cagegory, string name, string description)
		{
			// This renames the entry in place, so later lookups must use the new category and
			// name.
			this[i].Category = cagegory;
			this[i].Name = name;
			this[i].Description = description;
		}
	
		internal void  Add(PropertySpec Value) 
		{
			// No duplicate check is made, so the same name may appear more than once.
			List.Add(Value);
		}

		internal void AddRange(PropertySpec[] array)
		{
			for(int i = 0; i < array.Length; i++)
				Add(array[i]);
		}

		internal void Remove(string Name)
		{
			// Removal returns right after List.Remove, so the enumerator never advances over the
			// changed list. Only the first entry with this name goes.
			foreach(PropertySpec item in List)
			{
				if (item.Name == Name)
				{
					List.Remove(item);
					return;
				}
			}
		}

		public PropertySpec this[int index]
		{
			get { return (PropertySpec)List[index]; }
			set { List[index] = value; }
		}

		internal int  IndexOf(PropertySpec value) 
		{
			return(List.IndexOf(value));
		}

		internal int  IndexOf(string name) 
		{
			int i = 0;
			foreach(PropertySpec item in List)
			{
				// Name.Equals throws if an entry before the match has a null Name. The ==
				// comparisons in GetData and SetData do not.
				if (item.Name.Equals(name))
					return i;
				i++;
			}		
			return -1;
		}

		internal int  IndexOf(string cagegory, string name) 
		{
			int i = 0;
			foreach(PropertySpec item in List)
			{
				if (item.Category.Equals(cagegory) && item.Name.Equals(name))
					return i;
				i++;
			}		
			return -1;
		}

		internal void  Insert(int index, PropertySpec value) 
		{
			List.Insert(index,value);
		}

		public bool Contains(PropertySpec item) 
		{
			return List.Contains(item);
		}

		public bool Contains(string name) 
		{
			foreach(PropertySpec item in List)
			{
				if (item.Name == name)
					return true;
			}		
			return false;
		}

		public void Clear()
		{
			List.Clear();
		}

		//Implements interface ICustomTypeDescriptor

		AttributeCollection ICustomTypeDescriptor.GetAttributes() 
		{
			// Passing true skips custom descriptors, so the call does not come back into this
			// class and recurse.
			return TypeDescriptor.GetAttributes(this,true);
		}

		string ICustomTypeDescriptor.GetClassName() 
		{
			return TypeDescriptor.GetClassName(this,true);
		}
		
		string ICustomTypeDescriptor.GetComponentName() 
		{
			return TypeDescriptor.GetComponentName(this,true);
		}
		
		TypeConverter ICustomTypeDescriptor.GetConverter() 
		{
			return TypeDescriptor.GetConverter(this,true);
		}
		
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() 
		{
			return TypeDescriptor.GetDefaultEvent(this,true);
		}
		
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() 
		{
			return TypeDescriptor.GetDefaultProperty(this,true);
		}
		
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType) 
		{
			return TypeDescriptor.GetEditor(this,editorBaseType,true);
		}
		
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents() 
		{
			return TypeDescriptor.GetEvents(this,true);
		}
		
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) 
		{
			return TypeDescriptor.GetEvents(this,attributes,true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() 
		{
			// This routes through the attribute overload, so the grid lists the stored entries
			// rather than this class's own members.
			return ((ICustomTypeDescriptor) this).GetProperties(new Attribute[0]);
		}

		private EventDescriptorCollection GetEvents(Attribute[] attributes) 
		{
			return TypeDescriptor.GetEvents(this,attributes,true);
		}

		private EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this,true);
		}

		private PropertyDescriptorCollection GetProperties()
		{
			return TypeDescriptor.GetProperties(this,true);
		}
		
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) 
		{
			// The table owns every descriptor, and values are read from each entry rather than
			// from a separate object.
			return this;
		}
		
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes) 
		{
			// Create a collection object to hold property descriptors
			PropertyDescriptor[] props = new PropertyDescriptor[Count];
			// Iterate the list of PropertySpec objects
			for (int i = 0;i < Count;i++)
			{
				PropertySpec prop = (PropertySpec)List[i];
				// Create a new property descriptor for the property item and add 
				// it to the collection. 
				ArrayList attrList;
				attrList = new ArrayList();
				object Value = prop.Value;
				// Hidden entries stay in the list and remain reachable by name. Browsable(false)
				// only keeps the grid from showing them.
				if (!(prop.Visible))
					attrList.Add(new BrowsableAttribute(false));				
				// Specify type converter if any as an attribute
				// Typeconverter attribute defines the Type of the converter class that is used to 
				// convert an instance of this type from one type to another. 
				if (prop.PropertyType != null)
					attrList.Add(new TypeConverterAttribute(prop.PropertyType));
				// When both PropertyType and ComponentType are set, two converter attributes go
				// into the same array.
				if (prop.ComponentType != null)
					attrList.Add(new TypeConverterAttribute(prop.ComponentType));
				// Specify editor if any as an attribute.
				// Editor attribute defines the editor class that can be used 
				// to edit the value of an object (in our case the property item).
				if (prop.Editor != null) 
					attrList.Add(prop.Editor);
                if (prop.Def != null)
                    attrList.Add(prop.Def);
				// Convert array list to array of attributes as required 
				Attribute[] attrs = (Attribute[])attrList.ToArray(typeof(Attribute));
				// Create the actual property discriptor from the below class. This object will 
				// serve as custom descriptor for the PropertyGrid.
				CPropertyDescriptor pda = new CPropertyDescriptor(ref prop,attrs,false);
				props[i] = pda;
			}
			return new PropertyDescriptorCollection(props);
		}
	}
}
