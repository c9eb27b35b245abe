using System;

namespace Velsatro
{
    /// <summary>
    /// Maps a _Size onto the Sizes table. The web rates and IsRateManaged have no Velsatro
    /// attribute, so they are not mapped to columns.
    /// </summary>
    [Serializable]
	public class SizeWrapper : BaseWrapper
	{
		#region Property Accessors

		/// <summary>
		/// Gets or sets the current shadowed Size object.
		/// </summary>
        /// <value>An _Size object.</value>        
		public _Size Core
		{
			get
			{
				return _core;
			}
			set
			{
				_core = value;
			}
		}

		 /// <summary>
		/// Gets or sets the SizeId property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column SizeID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>SizeId</returns>
		[Velsatro("SizeID", IsPrimaryKey = true)]		
		public Guid SizeId { get { return _core.SizeId; } set { _core.SizeId = value; } }

		 /// <summary>
		/// Gets or sets the LocationId property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column LocationID which is of type UNIQUEIDENTIFIER.</remarks>
        /// <returns>LocationId</returns>
		[Velsatro("LocationID")]		
		public Guid LocationId { get { return _core.LocationId; } set { _core.LocationId = value; } }

		 /// <summary>
		/// Gets or sets the UnitOfMeasure property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column MeasurementType which is of type INT.</remarks>
        /// <returns>UnitOfMeasure</returns>
		[Velsatro("MeasurementType")]		
		public EnumDimensionUnit UnitOfMeasure { get { return _core.UnitOfMeasure; } set { _core.UnitOfMeasure = value; } }

		 /// <summary>
		/// Gets or sets the Description property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column Description which is of type NVARCHAR.</remarks>
        /// <returns>Description</returns>
		[Velsatro("Description")]		
		public string Description { get { return _core.Description; } set { _core.Description = value; } }

		/// <summary>
		/// Gets or sets the W property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column MapW which is of type DECIMAL.</remarks>
        /// <returns>W</returns>
		[Velsatro("MapW")]		
		public decimal W { get { return _core.W; } set { _core.W = value; } }

		/// <summary>
		/// Gets or sets the X property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column MapX which is of type DECIMAL.</remarks>
        /// <returns>X</returns>
		[Velsatro("MapX")]		
		public decimal X { get { return _core.X; } set { _core.X = value; } }

		/// <summary>
		/// Gets or sets the Y property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column MapY which is of type DECIMAL.</remarks>
        /// <returns>Y</returns>
		[Velsatro("MapY")]		
		public decimal Y { get { return _core.Y; } set { _core.Y = value; } }

		/// <summary>
		/// Gets or sets the Z property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column MapZ which is of type DECIMAL.</remarks>
        /// <returns>Z</returns>
		[Velsatro("MapZ")]		
		public decimal Z { get { return _core.Z; } set { _core.Z = value; } }

		 /// <summary>
		/// Gets or sets the StandardMonthlyRate property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column StdMonthlyRate which is of type DECIMAL.</remarks>
        /// <returns>StandardMonthlyRate</returns>
		[Velsatro("StdMonthlyRate")]		
		public decimal StandardMonthlyRate { get { return _core.StandardMonthlyRate; } set { _core.StandardMonthlyRate = value; } }

		 /// <summary>
		/// Gets or sets the StandardWeeklyRate property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column StdWeeklyRate which is of type DECIMAL.</remarks>
        /// <returns>StandardWeeklyRate</returns>
		[Velsatro("StdWeeklyRate")]		
		public decimal StandardWeeklyRate { get { return _core.StandardWeeklyRate; } set { _core.StandardWeeklyRate = value; } }

		 /// <summary>
		/// Gets or sets the StandardDailyRate property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column StdDailyRate which is of type DECIMAL.</remarks>
        /// <returns>StandardDailyRate</returns>
		[Velsatro("StdDailyRate")]		
		public decimal StandardDailyRate { get { return _core.StandardDailyRate; } set { _core.StandardDailyRate = value; } }

		 /// <summary>
		/// Gets or sets the StandardHourlyRate property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column StdHourlyRate which is of type DECIMAL.</remarks>
        /// <returns>StandardHourlyRate</returns>
		[Velsatro("StdHourlyRate")]		
		public decimal StandardHourlyRate { get { return _core.StandardHourlyRate; } set { _core.StandardHourlyRate = value; } }

		/// <summary>
		/// Gets or sets the Deposit property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column Deposit which is of type MONEY.</remarks>
        /// <returns>Deposit</returns>
		[Velsatro("Deposit")]		
		public decimal Deposit { get { return _core.Deposit; } set { _core.Deposit = value; } }

		/// <summary>
		/// Gets or sets the Fee property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column LateFee which is of type MONEY.</remarks>
        /// <returns>Fee</returns>
		[Velsatro("LateFee")]		
		public decimal Fee { get { return _core.Fee; } set { _core.Fee = value; } }

		 /// <summary>
		/// Gets or sets the IsRateManaged property of the current _Size.
		/// </summary>
        /// <returns>IsRateManaged</returns>
		public bool IsRateManaged { get { return _core.IsRateManaged; } set { _core.IsRateManaged = value; } }

		 /// <summary>
		/// Gets or sets the ActiveStart property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column ActiveStart which is of type DATETIME.</remarks>
        /// <returns>ActiveStart</returns>
		[Velsatro("ActiveStart")]		
		public DateTime ActiveStart { get { return _core.ActiveStart; } set { _core.ActiveStart = value; } }

		 /// <summary>
		/// Gets or sets the ActiveEnd property of the current _Size.
		/// </summary>
		/// <remarks>This property is mapped to the database column ActiveEnd which is of type DATETIME.</remarks>
        /// <returns>ActiveEnd</returns>
		[Velsatro("ActiveEnd")]		
		public DateTime ActiveEnd { get { return _core.ActiveEnd; } set { _core.ActiveEnd = value; } }

		/// <summary>
		/// Gets or sets the WebMonthlyRate property of the current _Size.
		/// </summary>
        /// <returns>WebMonthlyRate</returns>
		public decimal WebMonthlyRate { get { return _core.WebMonthlyRate; } set { _core.WebMonthlyRate = value; } }

		/// <summary>
		/// Gets or sets the WebWeeklyRate property of the current _Size.
		/// </summary>
        /// <returns>WebWeeklyRate</returns>
		public decimal WebWeeklyRate { get { return _core.WebWeeklyRate; } set { _core.WebWeeklyRate = value; } }

		/// <summary>
		/// Gets or sets the WebDailyRate property of the current _Size.
		/// </summary>
        /// <returns>WebDailyRate</returns>
		public decimal WebDailyRate { get { return _core.WebDailyRate; } set { _core.WebDailyRate = value; } }

		/// <summary>
		/// Gets or sets the WebHourlyRate property of the current _Size.
		/// </summary>
        /// <returns>WebHourlyRate</returns>
		public decimal WebHourlyRate { get { return _core.WebHourlyRate; } set { _core.WebHourlyRate = value; } }


		#endregion

		private _Size _core;
        
		public SizeWrapper() : this( new _Size() ){}

        /// <summary>
        /// A null argument becomes a blank size whose UnitOfMeasure defaults to Feet.
        /// </summary>
        public SizeWrapper( _Size s )
		{
			_core = s ?? new _Size();
			_table = "Sizes";
		}

		/// <summary>
		/// The amounts are summed and the sum compared with zero, so values that cancel count as
		/// empty. For example, Deposit=5 and X=-5 add to 0. The web rates and the dates are not
		/// part of the test.
		/// </summary>
		public override bool IsEmpty()
		{
			return !_core.IsRateManaged && _core.Description == String.Empty && ( _core.Deposit + _core.Fee + _core.StandardDailyRate + _core.StandardHourlyRate + _core.StandardMonthlyRate + _core.StandardWeeklyRate + _core.W + _core.X + _core.Y + _core.Z ) == 0 && _core.LocationId == Guid.Empty && _core.SizeId == Guid.Empty;
		}

        /// <summary>
        /// Same rule as the instance method, except that a null Description counts as empty here. A
        /// null sz throws.
        /// </summary>
        public static bool IsEmpty( _Size sz )
        {
            return !sz.IsRateManaged 
                && string.IsNullOrEmpty( sz.Description ) 
                && ( sz.Deposit + sz.Fee + sz.StandardDailyRate + sz.StandardHourlyRate + sz.StandardMonthlyRate + sz.StandardWeeklyRate + sz.W + sz.X + sz.Y + sz.Z ) == 0 
                && sz.LocationId == Guid.Empty 
                && sz.SizeId == Guid.Empty;
        }
	}
}
