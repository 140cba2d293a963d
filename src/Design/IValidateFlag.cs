/*
 * Returns a bool verdict on a checked or unchecked flag for a described property and value.
 */
using System.ComponentModel;

namespace gdml.Design
{
	public interface IValidateFlag
	{
		bool ValidateFlag(bool isChecked, PropertyDescriptor propertyDescriptor, object value);
	}
}
