/*
 * Holds one location's ids, type, coordinates, processor type and credentials plus an embedded
 * EntityInfo, marked for both data-contract and runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
	[DataContract]     
	public class LocationInfo
	{
		[DataMember]      
		public Guid LocationId = Guid.Empty;
		[DataMember]      
		public Guid EntityId = Guid.Empty;
		[DataMember]      
		public EnumLocationTypes Type;
		[DataMember]      
		public decimal Latitude;
		[DataMember]      
		public decimal Longitude;
		[DataMember]      
		public Velsatro.Financial.Processing.EnumProcessorTypes ProcessorType;
		/// <summary>
		/// Starts as a new EntityInfo, so a freshly constructed instance has a non-null Entity.
		/// </summary>
		[DataMember]      
		public EntityInfo Entity = new EntityInfo();
		[DataMember]      
		public string ProcessorCustomerId = string.Empty;
		[DataMember]      
		public string ProcessorPassword = string.Empty;
	}
}
