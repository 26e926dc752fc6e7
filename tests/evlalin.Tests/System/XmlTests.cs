/*
 * Checks three round trips. Objects become one XML element with an attribute per property and come
 * back through DbList and ToObject. Typed element values and request parameters keep their types,
 * and errors put into a reply rethrow with their message and format parameters.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J10: objects as attribute-per-property XML, typed request parameters and error transport.</summary>
    [Collection("Culture")]
    public class XmlTests
    {
        private class Square
        {
            public int Side { get; set; }
            /// <summary>
            /// Area is read-only, and the round trip below depends only on Side.
            /// </summary>
            public int Area => Side * Side;
        }

        [Fact]
        public void ObjectsRoundTripThroughAttributes()
        {
            var row = new eTestRow { Id = 7, Name = "", Amount = 1.25m, When = new DateTime(2024, 5, 6, 7, 8, 9), Count = 3, Data = new byte[] { 1, 2, 255 } };
            var x = row.FromObject();
            Assert.Equal("eTestRow", x.Name.LocalName);
            // An empty Name is expected to produce no attribute at all.
            Assert.Null(x.Attribute("Name"));
            var list = new XElement("Response", x, new XElement("Other"), new eTestRow { Id = 8 }.FromObject());
            // The Other element is skipped, so only the two eTestRow elements come back, in order.
            // The second row, written without Count, reads back as null.
            var back = DbList<eTestRow>.FromXml(list);
            Assert.Equal(new[] { 7, 8 }, back.Select(r => r.Id));
            Assert.Equal((1.25m, row.When, (int?)3), (back[0].Amount, back[0].When, back[0].Count));
            Assert.Equal(row.Data, back[0].Data);
            Assert.Null(back[1].Count);
            Assert.Equal(3, new XElement("Response", new Square { Side = 3 }.FromObject()).ToObject<Square>().Side);

            var settings = new XElement("Settings");
            settings.SetElemValue("Port", 8080);
            settings.SetElemValue("Mode", ItemState.Modified);
            Assert.Equal(8080, settings.GetElementValue<int>("Port"));
            Assert.Equal(ItemState.Modified, settings.GetElementValue<ItemState>("Mode"));
            // Missing elements give the type's default: 0 for int, null for byte[], and the enum's
            // zero value.
            Assert.Equal(0, settings.GetElementValue<int>("Missing"));
            Assert.Null(settings.GetElementValue<byte[]>("Missing"));
            Assert.Equal(default(ItemState), settings.GetElementValue<ItemState>("Missing"));
        }

        [Fact]
        public void RequestParametersKeepTheirTypes()
        {
            var req = HttpExtensions.CreateRequest("Read");
            var when = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            req.Parameters(new object[] { 5, "x", 2.5m, true, when, ItemState.Deleted, 9L });
            req.Parameters(new object[] { 5, "x", 2.5m, true, when, ItemState.Deleted, 9L });
            // Calling Parameters twice leaves a single p element, so a second call replaces rather
            // than appends.
            Assert.Single(req.Elements("p"));
            var ps = XElement.Parse(req.ToString()).Parameters();
            // Every type survives except two: the enum returns as its name, and the DateTime loses
            // its Utc kind.
            Assert.Equal(new object[] { 5, "x", 2.5m, true, when, "Deleted", 9L }, ps);
            Assert.Equal(DateTimeKind.Unspecified, ((DateTime)ps[4]).Kind);
            // The first 20 bytes must be the Request tag with its Code attribute, so nothing such
            // as an XML declaration comes before it.
            Assert.Equal("<Request Code=\"Read\"", Encoding.ASCII.GetString(HttpExtensions.CreateRequest("Read").ToBytes()).Substring(0, 20));
        }

        [Fact]
        public void ErrorsTravelInTheReply()
        {
            var reply = new XElement("Responses");
            reply.SetError(new InvalidOperationException("outer", new Exception("disk full")));
            // A nested exception travels as its innermost message and rethrows as a plain
            // Exception. CheckLoginMobileError returns that text instead of throwing.
            Assert.Equal("disk full", Assert.Throws<Exception>(() => reply.CheckError()).Message);
            Assert.Equal("disk full", reply.CheckLoginMobileError());

            reply = new XElement("Responses");
            reply.SetError(new AppException("Order {0} is {1}", 42, "closed"));
            var error = Assert.Throws<AppException>(() => reply.CheckError());
            Assert.Equal("Order 42 is closed", error.Message);
            Assert.Equal(new object[] { 42, "closed" }, error.Parameters);
            reply = new XElement("Responses");
            reply.SetError(new AppException("Setting {0} is not configured.", (object)null));
            // A null format argument survives as a null entry rather than being dropped.
            Assert.Equal(new object[] { null }, Assert.Throws<AppException>(() => reply.CheckError()).Parameters);
            Assert.Equal("", new XElement("Responses").CheckLoginMobileError());
        }
    }
}
