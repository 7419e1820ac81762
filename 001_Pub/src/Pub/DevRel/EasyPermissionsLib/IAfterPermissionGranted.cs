using Android.Runtime;
using static Java.Lang.Annotation.ElementType;
using static Java.Lang.Annotation.RetentionPolicy;

namespace Pub.DevRel.EasyPermissionsLib
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='AfterPermissionGranted']"
	[Register("pub/devrel/easypermissions/AfterPermissionGranted", "", "Pub.DevRel.EasyPermissionsLib.IAfterPermissionGrantedInvoker")]
	public interface IAfterPermissionGranted : global::Java.Lang.Annotation.IAnnotation
	{
		// Metadata.xml XPath method reference: path="/api/package[@name='pub.devrel.easypermissions']/interface[@name='AfterPermissionGranted']/method[@name='value' and count(parameter)=0]"
		[Register("value", "()I", "GetValueHandler:Pub.DevRel.EasyPermissionsLib.IAfterPermissionGrantedInvoker, DevRelEasyPermissions")]
		int Value();
	}
}
