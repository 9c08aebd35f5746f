/*
 * Declares an empty attribute that may be applied only to assemblies.
 */
namespace System.Drawing
{
	[AttributeUsage(AttributeTargets.Assembly)]
	internal class BitmapSuffixInSameAssemblyAttribute : Attribute
	{
		public BitmapSuffixInSameAssemblyAttribute()
		{
		}
	}
}
