/*
 * Tests three unrelated helpers. BrabevexSessionFilter writes filter rows in a simple or a full
 * layout. BrabevexComplementATDto does a round trip through a one-row reason table. The printing
 * MarginsConverter converts Margins to and from text, instance descriptors and property tables.
 */
using System;
using System.Collections;
using System.ComponentModel.Design.Serialization;
using System.Data;
using System.Drawing.Printing;
using System.Globalization;
using Brabevex.Dto;
using Brabevex.Flow;
using Brabevex.Primitive;
using MarginsConverter = Brabevex.Printing.MarginsConverter;
using Xunit;

namespace Brabevex.Tests
{
    public class SessionFilterTests
    {
        [Fact]
        public void InstanceAddFormsFillTheFullTable()
        {
            // The three Add overloads write more columns as they take more arguments. The bare
            // form leaves Row at -1 and the logical operator empty. The longest form also sets the
            // parenthesis levels.
            BrabevexSessionFilter filter = new BrabevexSessionFilter();
            filter.Add("Name", (BRABEVEX_PROPERTY_ETYPE)3, "Ana");
            filter.Add("AND", "Age", (BRABEVEX_PROPERTY_ETYPE)0, ">", 30);
            filter.Add((short)1, "OR", (short)2, "City", (BRABEVEX_PROPERTY_ETYPE)4, "=", "Rio", (short)3);

            // Values are stored as text, so 30 becomes "30".
            DataTable table = filter.BrabevexFilterTable;
            Assert.Equal("Filter", table.TableName);
            Assert.Equal(3, table.Rows.Count);
            DataRow name = table.Rows[0];
            Assert.Equal(-1, name["Row"]);
            Assert.Equal((short)3, name["EType"]);
            Assert.Equal("", name["LOp"]);
            Assert.Equal("Ana", name["EK"]);
            DataRow age = table.Rows[1];
            Assert.Equal((short)2, age["EType"]);
            Assert.Equal(">", age["COp"]);
            Assert.Equal("30", age["PF"]);
            DataRow city = table.Rows[2];
            Assert.Equal((short)1, city["PreCloseLevel"]);
            Assert.Equal((short)2, city["ThisOpenLevel"]);
            Assert.Equal((short)3, city["ThisCloseLevel"]);
            Assert.Equal("OR", city["LOp"]);
        }

        [Fact]
        public void SimpleFilterWorksOnBothLayouts()
        {
            // Without an argument MountFilterTable builds the simple layout, which has no EType
            // column. Passing true adds the operator and level columns.
            DataTable simple = BrabevexSessionFilter.MountFilterTable();
            Assert.False(simple.Columns.Contains("EType"));
            BrabevexSessionFilter.CreateSimpleFilter(5, "Code", 42, simple);
            Assert.Equal(5, simple.Rows[0]["Row"]);
            Assert.Equal(42, simple.Rows[0]["PK"]);

            DataTable full = BrabevexSessionFilter.MountFilterTable(true);
            BrabevexSessionFilter.CreateSimpleFilter(6, "AND", "Code", "<", 7, full);
            Assert.Equal((short)0, full.Rows[0]["PreCloseLevel"]);
            Assert.Equal((short)2, full.Rows[0]["EType"]);
            Assert.Equal("<", full.Rows[0]["COp"]);

            // A 36-character property name is refused with ArgumentException and leaves no partial
            // row behind.
            Assert.Throws<ArgumentException>(() => BrabevexSessionFilter.CreateSimpleFilter(7, new string('F', 36), 1, simple));
            Assert.Single(simple.Rows);
        }
    }

    public class ComplementATDtoTests
    {
        [Fact]
        public void ReasonTableRoundTrip()
        {
            BrabevexComplementATDto dto = new BrabevexComplementATDto();
            dto.Reason = 12;
            dto.Obs = "price fixed";
            // Reason is written as text and read back as a number by MountComplementAT.
            DataTable table = dto.MountReasonATTable();
            Assert.Equal("BrabevexReasonAT", table.TableName);
            Assert.Equal("12", table.Rows[0]["ReasonAT"]);

            BrabevexComplementATDto back = BrabevexComplementATDto.MountComplementAT(table);
            Assert.Equal(12, back.Reason);
            Assert.Equal("price fixed", back.Obs);

            // After Clear there is nothing to write, so no table is built. A table with any other
            // name is refused with null.
            dto.Clear();
            Assert.Null(dto.MountReasonATTable());
            table.TableName = "Other";
            Assert.Null(BrabevexComplementATDto.MountComplementAT(table));
        }
    }

    public class MarginsConverterTests
    {
        [Fact]
        public void ConvertsMarginsToAndFromText()
        {
            // The alias picks the Brabevex converter over System.Drawing.Printing's own class of
            // the same name, since both namespaces are imported. The text order follows the
            // Margins constructor: left, right, top, bottom.
            MarginsConverter converter = new MarginsConverter();
            Margins margins = (Margins)converter.ConvertFrom(null, CultureInfo.InvariantCulture, "10, 20, 30, 40");
            Assert.Equal(new Margins(10, 20, 30, 40), margins);
            Assert.Equal("10, 20, 30, 40", converter.ConvertTo(null, CultureInfo.InvariantCulture, margins, typeof(string)));
            // Blank text gives null. A wrong part count is refused with ArgumentException, and a
            // part that is not a number fails with some exception.
            Assert.Null(converter.ConvertFrom(null, CultureInfo.InvariantCulture, "  "));
            Assert.Throws<ArgumentException>(() => converter.ConvertFrom(null, CultureInfo.InvariantCulture, "1, 2, 3"));
            Assert.ThrowsAny<System.Exception>(() => converter.ConvertFrom(null, CultureInfo.InvariantCulture, "1, 2, x, 4"));

            // The descriptor rebuilds equal margins when invoked, which is how a designer could
            // serialize them as code.
            InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(null, CultureInfo.InvariantCulture, margins, typeof(InstanceDescriptor));
            Assert.Equal(margins, descriptor.Invoke());
        }

        [Fact]
        public void CreateInstanceNeedsFourInts()
        {
            MarginsConverter converter = new MarginsConverter();
            Hashtable values = new Hashtable();
            values["Left"] = 1;
            values["Right"] = 2;
            values["Top"] = 3;
            // All four keys must be present and hold int values: a missing Bottom fails, and so
            // does a long.
            Assert.Throws<ArgumentException>(() => converter.CreateInstance(null, values));
            values["Bottom"] = 4L;
            Assert.Throws<ArgumentException>(() => converter.CreateInstance(null, values));
            values["Bottom"] = 4;
            Assert.Equal(new Margins(1, 2, 3, 4), converter.CreateInstance(null, values));
        }
    }
}
