using System.Collections.Generic;
using MessagePack;
using MongoDB.Bson.Serialization.Attributes;

namespace Cyritor.Shared.Ifc
{
	/// <summary>
	/// Registered twice: BsonKnownTypes with a root discriminator for MongoDB, and Union tags for
	/// MessagePack. A new subtype has to be added to both lists. Otherwise one of the two
	/// serializers cannot handle it through the base type.
	/// </summary>
	[MessagePackObject]
	[BsonKnownTypes(
		typeof(IfcStringPropertyDto),
		typeof(IfcRelationPropertyDto)
	)]
	[BsonDiscriminator(RootClass = true)]
	[Union(0, typeof(IfcStringPropertyDto))]
	[Union(1, typeof(IfcRelationPropertyDto))]
	public abstract class IfcPropertyDto
	{
		/// <summary>
		/// Name der Property
		/// </summary>
		[Key(0)]
		public string Name { get; set; }
		
		/// <summary>
		/// Beschreibung der Property
		/// </summary>
		[Key(1)]
		public string Description { get; set; }
	}

	/// <summary>
	/// The property: target puts the Key attributes on the generated properties, where MessagePack
	/// reads them, rather than on the constructor parameters.
	/// </summary>
	[MessagePackObject]
	public record IfcUnitIdentifier(
		[property: Key(0)]
		string Symbol,
		[property: Key(1)]
		string Prefix
	);

	#region Simple value holder

	/// <summary>
	/// Value is always text, including numbers, and Unit is a plain string.
	/// </summary>
	[MessagePackObject]
	public class IfcStringPropertyDto : IfcPropertyDto
	{
		/// <summary>
		/// Wert der Property
		/// </summary>
		[Key(2)]
		public string Value { get; set; }

		/// <summary>
		/// Einheit des Wertes
		/// </summary>
		[Key(3)]
		public string Unit { get; set; }
	}

	#endregion

	#region Referencing other IFC Components

	/// <summary>
	/// DisplayNames and GlobalIds are separate sequences; nothing here keeps their lengths or order
	/// aligned.
	/// </summary>
	[MessagePackObject]
	public class IfcRelationPropertyDto : IfcPropertyDto
	{
		/// <summary>
		/// Die zu referenzierenden Namen
		/// </summary>
		[Key(2)]
		public IEnumerable<string> DisplayNames { get; set; }

		/// <summary>
		/// Die eigentlichen Referenzen (GlobalIds)
		/// </summary>
		[Key(3)]
		public IEnumerable<string> GlobalIds { get; set; }
	}

	#endregion
}
