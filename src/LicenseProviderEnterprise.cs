using System;
using System.ComponentModel;

namespace gdml
{
	/// <summary>
	/// Licence provider of the document roots. No licence key is available to this library, so
	/// every request is refused.
	/// </summary>
	public class LicenseProviderEnterprise : LicenseProvider
	{
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			if (allowExceptions)
				throw new LicenseException(type, instance);
			return null;
		}
	}
}
