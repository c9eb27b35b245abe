/*
 * Holds one phone number that PhoneNumberWrapper maps onto the PhoneNumbers table; both IsEmpty
 * checks skip Type and the dates, so a new instance counts as empty.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
	[DataContract]     
	public class _PhoneNumber
	{
		[DataMember]      
		public Guid EntityId = Guid.Empty;
		[DataMember]      
		public string Description = string.Empty;
		[DataMember]      
		public string Number = string.Empty;
		[DataMember]      
		public string Extension = string.Empty;
		[DataMember]      
		public Guid PhoneId = Guid.Empty;
		[DataMember]      
		public EnumPhoneTypes Type = EnumPhoneTypes.Primary;
		[DataMember]      
		public DateTime ActiveStart = DateTime.UtcNow;
		[DataMember]      
		public DateTime ActiveEnd = DateTime.MaxValue;
	}
}
