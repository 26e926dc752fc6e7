/*
 * Checks that WorkOrderDataElement.HeaderElements finds an element by a loosely written label and
 * formats the matching value from an in-memory vWorkOrder.
 */
using System;
using System.Linq;
using Xunit;

namespace evlalin.Tests.Core
{
    public class WorkOrderDataElementTests
    {
        /// <summary>
        /// First throws if no element matches the label.
        /// </summary>
        static string Header(string label, vWorkOrder wo)
            => WorkOrderDataElement.HeaderElements.First(e => e.Matches(label)).Accessor(wo);

        [Fact]
        public void LabelsFindTheirWorkOrderValuesLoosely()
        {
            var wo = new vWorkOrder { WorkOrderID = 42, StoreName = "Acme", PrimaryReferenceNumber = " ow 123 ",
                CreatedTimeLocal = new DateTime(2024, 3, 5, 14, 30, 0) };

            // The id is zero-padded to eight digits.
            Assert.Equal("00000042", Header("Reference Number", wo));
            Assert.Equal("Acme", Header("store_name", wo));
            Assert.Equal("05 Mar 2024 14:30", Header("Created-Date", wo));
            // Labels ignore case and separators, and the padded ow prefix and spaces are stripped
            // from the reference.
            Assert.Equal("123", Header("OW primary reference", wo));
            Assert.DoesNotContain(WorkOrderDataElement.HeaderElements, e => e.Matches("no such label"));
        }
    }
}
