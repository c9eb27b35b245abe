/*
 * Holds one unit size (ids, unit of measure, description, map coordinates, standard and web rates,
 * deposit and late fee) that SizeWrapper maps onto the Sizes table.
 */
using System;
using System.Runtime.Serialization;

namespace Velsatro
{
    [Serializable]
	[DataContract]     
	public class _Size
	{
		[DataMember]      
		public Guid SizeId = Guid.Empty;
		[DataMember]      
		public Guid LocationId = Guid.Empty;
		[DataMember]      
		public EnumDimensionUnit UnitOfMeasure = EnumDimensionUnit.Feet;
		[DataMember]      
		public string Description = string.Empty;
		[DataMember]      
		public decimal W;          // Map property W
		[DataMember]      
		public decimal X;          // Map property X
		[DataMember]      
		public decimal Y;          // Map property Y
		[DataMember]      
		public decimal Z;          // Map property Z
		[DataMember]      
		public decimal StandardMonthlyRate;
		[DataMember]      
		public decimal StandardWeeklyRate;
		[DataMember]      
		public decimal StandardDailyRate;
		[DataMember]      
		public decimal StandardHourlyRate;
		[DataMember]      
		public decimal Deposit;    // Security deposit on this size
		[DataMember]      
		public decimal Fee;        // Late fee on this size
		/// <summary>
		/// Read by both SizeWrapper.IsEmpty overloads; a true value alone makes a size count as
		/// non-empty.
		/// </summary>
		[DataMember]      
		public bool IsRateManaged;
		/// <summary>
		/// Taken from the clock at construction, while ActiveEnd of MaxValue leaves the active
		/// range open-ended.
		/// </summary>
		[DataMember]      
		public DateTime ActiveStart = DateTime.UtcNow;
		[DataMember]      
		public DateTime ActiveEnd = DateTime.MaxValue;
		/// <summary>
		/// The web rates are data members and serialize with the rest, but neither IsEmpty check
		/// reads them.
		/// </summary>
		[DataMember]      
		public decimal WebMonthlyRate;
		[DataMember]      
		public decimal WebWeeklyRate;
		[DataMember]      
		public decimal WebDailyRate;
		[DataMember]      
		public decimal WebHourlyRate;
	}
}
