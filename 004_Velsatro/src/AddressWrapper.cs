/*
 * Wraps a serializable _Address so each of its values is read and written through properties whose
 * Velsatro attributes name a column, with AddressID marked as the primary key, and sets _table to
 * "Addresses". Every property reads and writes the one wrapped instance that Core also returns, so
 * changes made through either are the same changes. The two IsEmpty methods test whether a record
 * holds any data. ToString(format) renders the address either from a token template or in one of
 * three fixed layouts.
 */
using System;

namespace Velsatro
{
    [Serializable]
    public class AddressWrapper : BaseWrapper
    {
        private _Address _core;

        public AddressWrapper() : this(new _Address()) { }

        public AddressWrapper(_Address a)
        {
            // A null argument is replaced by a fresh _Address, so the getters below always have an
            // object to read.
            _core = a ?? new _Address();
            _table = "Addresses";
        }

        public _Address Core
        {
            get { return _core; }
            set { _core = value; }
        }

        [Velsatro("AddressID", IsPrimaryKey = true)]
        public Guid AddressId
        {
            get { return _core.AddressId; }
            set { _core.AddressId = value; }
        }

        [Velsatro("Line1")]
        public string AddressLine1
        {
            get { return _core.AddressLine1; }
            set { _core.AddressLine1 = value; }
        }

        [Velsatro("Line2")]
        public string AddressLine2
        {
            // AddressLine2 and Attn return empty text instead of null, which lets ToString test
            // their Length without a null check.
            get { return _core.AddressLine2 ?? string.Empty; }
            set { _core.AddressLine2 = value; }
        }

        [Velsatro("Attn")]
        public string Attn
        {
            get { return _core.Attn ?? string.Empty; }
            set { _core.Attn = value; }
        }

        [Velsatro("City")]
        public string City
        {
            get { return _core.City; }
            set { _core.City = value; }
        }

        [Velsatro("Country")]
        public string Country
        {
            get { return _core.Country; }
            set { _core.Country = value; }
        }

        [Velsatro("Description")]
        public string Description
        {
            get { return _core.Description; }
            set { _core.Description = value; }
        }

        [Velsatro("EntityID")]
        public Guid EntityId
        {
            get { return _core.EntityId; }
            set { _core.EntityId = value; }
        }
 
        [Velsatro("PostalCode")]
        public string PostalCode
        {
            get { return _core.PostalCode; }
            set { _core.PostalCode = value; }
        }

        [Velsatro("Region")]
        public string Region
        {
            get { return _core.Region; }
            set { _core.Region = value; }
        }

        [Velsatro("AddressType")]
        public EnumAddressTypes Type
        {
            get { return _core.Type; }
            set { _core.Type = value; }
        }

        [Velsatro("Latitude")]
        public decimal Latitude
        {
            get { return _core.Latitude; }
            set { _core.Latitude = value; }
        }

        [Velsatro("Longitude")]
        public decimal Longitude
        {
            get { return _core.Longitude; }
            set { _core.Longitude = value; }
        }

        [Velsatro("ActiveStart")]
        public DateTime ActiveStart
        {
            get { return _core.ActiveStart; }
            set { _core.ActiveStart = value; }
        }

        [Velsatro("ActiveEnd")]
        public DateTime ActiveEnd
        {
            get { return _core.ActiveEnd; }
            set { _core.ActiveEnd = value; }
        }

        public override bool IsEmpty()
        {
            // Strings are compared to string.Empty, so a null field counts as filled and makes the
            // record non-empty; Latitude, Longitude, Type and the dates are not considered here.
            bool stringsBlank = _core.AddressLine1 == string.Empty && _core.AddressLine2 == string.Empty && _core.Attn == string.Empty && _core.City == string.Empty && _core.Country == string.Empty && _core.Description == string.Empty && _core.PostalCode == string.Empty && _core.Region == string.Empty;
            bool idsBlank = _core.AddressId == Guid.Empty && _core.EntityId == Guid.Empty;

            // Equivalent to stringsBlank && idsBlank: blank only when all eight strings and both
            // Guids are empty.
            return stringsBlank ? idsBlank : false;
        }

        public static bool IsEmpty(_Address a)
        {
            // Formatting turns null arguments into empty text, so the joined string is empty when
            // each of the eight strings is null or empty; the coordinates count as blank when
            // their sum is zero.
            bool stringsBlank = string.IsNullOrEmpty(string.Format("{0}{1}{2}{3}{4}{5}{6}{7}", a.AddressLine1, a.AddressLine2, a.Attn, a.City, a.Country, a.Description, a.PostalCode, a.Region)) && (a.Latitude + a.Longitude) == 0;
            bool idsBlank = a.AddressId == Guid.Empty && a.EntityId == Guid.Empty;

            return stringsBlank ? idsBlank : false;
        }

        public string ToString(string format)
        {
            string text = "";

            // Token mode: "{A1} / {C}" with AddressLine1 "L1" and City "C1" gives "L1 / C1"; a
            // null value removes its token, other text is kept as typed, and Description is never
            // used.
            if (format.Contains("{")) text = format
                .Replace("{AT}", Attn)
                .Replace("{A1}", AddressLine1)
                .Replace("{A2}", AddressLine2)
                .Replace("{C}", City)
                .Replace("{S}", Region)
                .Replace("{Z}", PostalCode)
                .Replace("{CY}", Country);
            else
                switch (format)
                {
                    // Multi-line layout: an optional Attn line, AddressLine1, an optional
                    // AddressLine2 line, then "City, Region PostalCode"; Attn is passed as index 5
                    // so one argument list fits every variant.
                    case "M":
                        text = string.Format(
                            (Attn.Length > 0 ? string.Format("{0}{1}", "{5}", Environment.NewLine) : string.Empty)
                            + "{0}" + Environment.NewLine
                            + (AddressLine2.Length > 0 ? "{1}" + Environment.NewLine + "{2}, {3} {4}" : "{2}, {3} {4}")
                            ,AddressLine1, AddressLine2, City, Region, PostalCode, Attn);
                        break;
                    case "LL":
                        text = string.Format(string.Concat(
                            Attn.Length > 0 ? "Attention: {5}" + Environment.NewLine : "",
                            "Address Line 1: {0}", Environment.NewLine,
                            AddressLine2.Length > 0 ? "Address Line 2: {1}" + Environment.NewLine : string.Empty,
                            "City: {2}", Environment.NewLine,
                            "State: {3}", Environment.NewLine,
                            "Zip Code: {4}"), AddressLine1, AddressLine2, City, Region, PostalCode, Attn);
                        break;
                    // Any other format, including "", gives one line: AddressLine1 "L1", empty
                    // AddressLine2, City "C", Region "R" and PostalCode "P" give "L1, C R P".
                    default:
                        text = string.Format(
                            "{0}, " +
                            (AddressLine2.Length > 0 ? "{1}, {2}, {3} {4}" : "{2}, {3} {4}"),
                            AddressLine1, AddressLine2, City, Region, PostalCode);
                        break;
                }

            return text;
        }
    }
}
