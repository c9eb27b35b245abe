/*
 * Holds one merge field record that MergeWrapper maps onto the MergeFields table; the empty-string
 * and Guid.Empty defaults make MergeWrapper.IsEmpty return true for a newly constructed instance.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
	[DataContract]     
	public class _MergeField
	{
		[DataMember]      
		public Guid MergeId = Guid.Empty;
		[DataMember]      
		public string Text = string.Empty;
		[DataMember]      
		public string Category = string.Empty;
		[DataMember]      
		public string PropertyName = string.Empty;
		[DataMember]      
		public string Sample = string.Empty;
		[DataMember]      
		public string V4Text = string.Empty;
		[DataMember]      
		public EnumMergeType MergeType = EnumMergeType.Text;
	}
}
