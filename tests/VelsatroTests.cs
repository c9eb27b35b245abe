/*
 * Checks the record wrappers. Each wrapper keeps a record in Core, forwards property sets to it,
 * names its table in a private _table field, and maps properties to columns with
 * VelsatroAttribute. The tests cover emptiness checks, time-zone shifts through nested records,
 * address formatting, content comparison, and survival through DataContractSerializer. RoundTrip
 * gives a separate copy with equal content, and Table reads the private field by reflection.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using Velsatro;
using Xunit;

public class VelsatroTests
{
    /// <summary>
    /// A fixed offset with no daylight rule, so every date shifts by exactly 8 hours.
    /// </summary>
    static readonly TimeZoneInfo Minus8 = TimeZoneInfo.CreateCustomTimeZone("Test-8", TimeSpan.FromHours(-8), "Test-8", "Test-8");

    /// <summary>
    /// Serializing and reading back yields new nested objects with the same content. The tests use
    /// this to make comparisons that cannot rely on shared references.
    /// </summary>
    static T RoundTrip<T>(T o)
    {
        var ser = new DataContractSerializer(typeof(T));
        var ms = new MemoryStream();
        ser.WriteObject(ms, o);
        ms.Position = 0;
        return (T)ser.ReadObject(ms);
    }

    static string Table(BaseWrapper w)
    {
        return (string)typeof(BaseWrapper).GetField("_table", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w);
    }

    [Fact]
    public void WrapsRecordWithTableAndColumns()
    {
        var a = new _Address();
        var w = new AddressWrapper(a) { City = "Austin" };
        Assert.Equal("Austin", a.City);
        // Wrapping null still gives a usable Core record.
        Assert.NotNull(new AddressWrapper(null).Core);
        Assert.Equal("Addresses", Table(w));
        var col = (VelsatroAttribute)Attribute.GetCustomAttribute(typeof(AddressWrapper).GetProperty("AddressId"), typeof(VelsatroAttribute));
        Assert.Equal("AddressID", col.ColumnName);
        Assert.True(col.IsPrimaryKey);
        col = (VelsatroAttribute)Attribute.GetCustomAttribute(typeof(AddressWrapper).GetProperty("AddressLine1"), typeof(VelsatroAttribute));
        Assert.Equal("Line1", col.ColumnName);
        Assert.False(col.IsPrimaryKey);
    }

    [Fact]
    public void IsEmptyInstanceStaticAndBase()
    {
        var w = new AddressWrapper();
        Assert.True(w.IsEmpty());
        w.Core.City = null;
        Assert.False(w.IsEmpty());                       // instance: null is a value
        Assert.True(AddressWrapper.IsEmpty(w.Core));     // static: null and empty alike
        w.Core.EntityId = Guid.NewGuid();
        Assert.False(AddressWrapper.IsEmpty(w.Core));

        var x = new CrossRefProductWrapper();           // base IsEmpty; dates are ignored
        Assert.True(x.IsEmpty());
        x.ProductId = Guid.NewGuid();
        Assert.False(x.IsEmpty());

        Assert.True(new SpaceListItemWrapper().IsEmpty());
        // The static check treats a null record as empty.
        Assert.True(SpaceWrapper.IsEmpty((_Space)null));
    }

    [Fact]
    public void SetsDatesToLocalityThroughNestedRecords()
    {
        var start = new DateTime(2020, 1, 15, 10, 0, 0);
        var e = new _Entity { ActiveStart = start };
        e.Addresses = new[] { new _Address { ActiveStart = start } };
        e.Phones = new[] { new _PhoneNumber { ActiveStart = start } };
        var w = new EntityWrapper(e);

        // With true, 10:00 in a UTC-8 zone becomes 18:00, and the same shift reaches the nested
        // addresses and phones. MaxValue and MinValue dates are left as they are rather than
        // shifted.
        w.SetDatesToLocality(true, Minus8, false);
        Assert.Equal(start.AddHours(8), e.ActiveStart);
        Assert.Equal(start.AddHours(8), e.Addresses[0].ActiveStart);
        Assert.Equal(start.AddHours(8), e.Phones[0].ActiveStart);
        Assert.Equal(DateTime.MaxValue, e.ActiveEnd);
        Assert.Equal(DateTime.MinValue, e.Birthday);

        // False shifts the dates back by the same 8 hours.
        w.SetDatesToLocality(false, Minus8, false);
        Assert.Equal(start, e.ActiveStart);
        Assert.Equal(start, e.Phones[0].ActiveStart);

        var ev = new CalendarEventWrapper { RangeStart = start, DisplayOn = start };
        ev.SetDatesToLocality(true, Minus8, false);
        Assert.Equal(start.AddHours(8), ev.RangeStart);
        // Only properties marked with the column attribute are shifted.
        Assert.Equal(start, ev.DisplayOn);                // no column attribute
    }

    [Fact]
    public void FormatsAddress()
    {
        var w = new AddressWrapper { Attn = "Ops", AddressLine1 = "1 Main", City = "Austin", Region = "TX", PostalCode = "78701" };
        string nl = Environment.NewLine;
        Assert.Equal("1 Main, Austin, TX 78701", w.ToString(""));
        Assert.Equal("Ops" + nl + "1 Main" + nl + "Austin, TX 78701", w.ToString("M"));
        Assert.Equal("Austin/78701", w.ToString("{C}/{Z}"));
        w.AddressLine2 = "Suite 2";
        Assert.Equal("1 Main, Suite 2, Austin, TX 78701", w.ToString("X"));
        Assert.Equal("Attention: Ops" + nl + "Address Line 1: 1 Main" + nl + "Address Line 2: Suite 2" + nl
            + "City: Austin" + nl + "State: TX" + nl + "Zip Code: 78701", w.ToString("LL"));
    }

    [Fact]
    public void ComparesCommentsAndSpaces()
    {
        var c = new _Comment { Comment = "late" };
        var copy = RoundTrip(c);
        var cw = new CommentWrapper(c);
        // The copy is a separate object with the same text, so the comparison is by content. A
        // null argument gives false.
        Assert.True(cw.CompareComments(copy));
        copy.Comment = "paid";
        Assert.False(cw.CompareComments(copy));
        Assert.False(cw.CompareComments(null));

        var s = new _Space { Name = "A1", Features = new[] { new _UnitFeature { Description = "Lit", Icon = new byte[] { 1 } } } };
        var other = RoundTrip(s);
        var sw = new SpaceWrapper(s);
        Assert.True(sw.CompareSpaces(other));             // equal content in other Size, Features and Icon objects
        other.Features[0].Icon[0] = 2;
        Assert.False(sw.CompareSpaces(other));
        other = RoundTrip(s);
        // Size exists after the round trip even though it was never set. Changing its width alone
        // breaks equality.
        other.Size.W = 10m;
        Assert.False(sw.CompareSpaces(other));
    }

    [Fact]
    public void SurvivesDataContractRoundTrip()
    {
        var id = Guid.NewGuid();
        var v = RoundTrip(new VehicleInfoWrapper { VehicleId = id, Make = "Ford" });
        Assert.Equal("Ford", v.Make);
        // The private table name is still set on the deserialized wrapper.
        Assert.Equal("Vehicles", Table(v));
        Assert.Equal(id, RoundTrip(new CrossRefProductWrapper { CrossRefId = id }).CrossRefId);
        var e = new EntityWrapper { Addresses = new[] { new _Address { City = "Austin" } } };
        Assert.Equal("Austin", RoundTrip(e).Addresses[0].City);
        Assert.Equal(GMTOffset.Minus8, RoundTrip(new _Location { TimeZoneOffset = GMTOffset.Minus8 }).TimeZoneOffset);
        // A new item defaults to Reservations, and a new space to New. Both defaults survive
        // serialization.
        Assert.Equal(EnumToDoCategory.Reservations, RoundTrip(new _ToDoListItem()).Category);
        Assert.Equal(EnumUnitConditions.New, RoundTrip(new SpaceWrapper()).Condition);
    }
}
