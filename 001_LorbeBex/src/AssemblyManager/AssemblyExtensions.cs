/*
 * Reads metadata from a loaded assembly. The description and product name come from its
 * assembly-level attributes, and the build time comes from the timestamp in the PE header of its
 * file on disk.
 */
using System.IO;
using System;
using System.Reflection;

namespace LorbeBex.AssemblyManager
{
	public static class AssemblyExtensions
	{
		private static string GetAssemblyAttributeValue<TAssemblyAttribute>( this Assembly assembly, Func<TAssemblyAttribute, string> getValue) where TAssemblyAttribute : Attribute
		{
			Type attributeType = typeof( TAssemblyAttribute );
			// If the assembly lacks the attribute, the method returns null without calling the
			// selector.
			if( !Attribute.IsDefined( assembly, attributeType ) )
				return null;

			return getValue( (TAssemblyAttribute)Attribute.GetCustomAttribute( assembly, attributeType ) );
		}

		public static string GetDescription( this Assembly assembly )
		{
			return assembly.GetAssemblyAttributeValue<AssemblyDescriptionAttribute>( attribute => attribute.Description );
		}

		public static string GetProductName( this Assembly assembly )
		{
			return assembly.GetAssemblyAttributeValue<AssemblyProductAttribute>( attribute => attribute.Product );
		}

		public static DateTime GetUtcBuildTimestamp( this Assembly assembly )
		{
			byte[] peFileHeader = new byte[2048];
			using( FileStream file = new FileStream( assembly.Location, FileMode.Open, FileAccess.Read, FileShare.ReadWrite ) )
				file.Read( peFileHeader, 0, peFileHeader.Length );

			DateTime result = new DateTime( 1970, 1, 1, 0, 0, 0, DateTimeKind.Utc );
			// Offset 60 holds the PE header's offset. The COFF TimeDateStamp is 8 bytes past it,
			// after the 4-byte signature and the Machine and NumberOfSections fields, and it
			// counts seconds since the Unix epoch.
			return result.AddSeconds( BitConverter.ToInt32( peFileHeader, BitConverter.ToInt32( peFileHeader, 60 ) + 8 ) );
		}
	}
}
