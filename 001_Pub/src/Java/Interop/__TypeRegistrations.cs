/*
 * Lets the Java interop runtime resolve Java classes in two Java packages to their managed binding
 * types. RegisterPackages hands the runtime two arrays that line up by position, so each package
 * name is paired with the lookup function at the same index. Each lookup function builds its
 * package's table of "java/name:Managed.Name" entries on its first call and passes it to the
 * shared Lookup helper. Lookup turns the matched managed name into a Type.
 */
using System;
using Java.Interop;

namespace Java.Interop
{
	internal class __TypeRegistrations {
		
		/// <summary>
		/// Mapping table for the base package. It stays null until the first lookup in that
		/// package, and is then reused on every later call.
		/// </summary>
		static string[] package_pub_devrel_easypermissions_mappings;
		
		static string[] package_pub_devrel_easypermissions_helper_mappings;
		
		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (
					new string[]{ 
				"pub/devrel/easypermissions",
				"pub/devrel/easypermissions/helper",
			},
				new global::System.Converter<string, Type> [] {
				 lookup_pub_devrel_easypermissions_package,
				 lookup_pub_devrel_easypermissions_helper_package,
			    }
			);
		}
		
		/// <summary>
		/// Returns null in two cases: when the table has no entry for javaType, and when
		/// Type.GetType cannot load the mapped name. Callers therefore get null for any class
		/// outside the table.
		/// </summary>
		static Type Lookup (string[] mappings, string javaType)
		{
			string t = TypeManager.LookupTypeMapping (mappings, javaType);
			if (t == null) {
				return null;
			}
			return Type.GetType (t);
		}
		
		static Type lookup_pub_devrel_easypermissions_package (string klass)
		{
			if (package_pub_devrel_easypermissions_mappings == null) {
				// For klass "pub/devrel/easypermissions/EasyPermissions", the matching entry names
				// Pub.DevRel.EasyPermissionsLib.EasyPermissions.
				package_pub_devrel_easypermissions_mappings =  new string[] {
					"pub/devrel/easypermissions/AppSettingsDialog:Pub.DevRel.EasyPermissionsLib.AppSettingsDialog",
					"pub/devrel/easypermissions/AppSettingsDialog$Builder:Pub.DevRel.EasyPermissionsLib.AppSettingsDialog/Builder",
					"pub/devrel/easypermissions/AppSettingsDialogHolderActivity:Pub.DevRel.EasyPermissionsLib.AppSettingsDialogHolderActivity",
					"pub/devrel/easypermissions/EasyPermissions:Pub.DevRel.EasyPermissionsLib.EasyPermissions",
					"pub/devrel/easypermissions/PermissionRequest:Pub.DevRel.EasyPermissionsLib.PermissionRequest",
					"pub/devrel/easypermissions/PermissionRequest$Builder:Pub.DevRel.EasyPermissionsLib.PermissionRequest/Builder",
					"pub/devrel/easypermissions/RationaleDialogFragment:Pub.DevRel.EasyPermissionsLib.RationaleDialogFragment",
					"pub/devrel/easypermissions/RationaleDialogFragmentCompat:Pub.DevRel.EasyPermissionsLib.RationaleDialogFragmentCompat",
				};
			}
			return Lookup (package_pub_devrel_easypermissions_mappings, klass);
		}
		
		static Type lookup_pub_devrel_easypermissions_helper_package (string klass)
		{
			// This table holds the two helper classes and is built the same lazy way as the base
			// package table.
			if (package_pub_devrel_easypermissions_helper_mappings == null) {
				package_pub_devrel_easypermissions_helper_mappings =  new string[] {
					"pub/devrel/easypermissions/helper/BaseSupportPermissionsHelper:Pub.DevRel.EasyPermissionsLib.Helpers.BaseSupportPermissionsHelper",
					"pub/devrel/easypermissions/helper/PermissionHelper:Pub.DevRel.EasyPermissionsLib.Helpers.PermissionHelper",
				};
			}
			return Lookup (package_pub_devrel_easypermissions_helper_mappings, klass);
		}
	}
}
