/*
 * Checks the custom property set naming helpers in Globals, and checks that PerfCounterUtils
 * creates a counter category whose counter can be written.
 */
namespace Autodesk.Aec.Ifc.Common.Tests
{
    using System;
    using System.Diagnostics;
    using Xunit;

    public class GlobalsTests
    {
        [Fact]
        public void CustomPsetNamesUseThePrefixes()
        {
            Assert.Equal("ADT_Pset_", Globals.GetDefaultCustomPsetPrefixName());
            Assert.Equal("ADT_Pset_Door", Globals.GetDefaultCustomPsetName("Door"));

            // Matching ignores case, and a name that starts with Pset_ADT_ counts as custom.
            Assert.True(Globals.IsCustomPset("pset_adt_Door"));
            Assert.False(Globals.IsCustomPset("Pset_DoorCommon"));

            Assert.True(Globals.IsCustomPset("PSET_ADT_door", "Door"));
            // When a name is given, the whole name must match, so a longer name that only starts
            // with the expected one is rejected.
            Assert.False(Globals.IsCustomPset("ADT_Pset_DoorCommon", "Door"));
        }

        [Fact]
        public void CreateSimpleCounterMakesAWritableCounter()
        {
            // A GUID in "N" format, 32 hex digits without hyphens, keeps the category name from
            // clashing with one left by an earlier run.
            string category = "IfcCommonTests" + Guid.NewGuid().ToString("N");
            PerformanceCounter counter = PerfCounterUtils.CreateSimpleCounter("Items", "items done",
                PerformanceCounterType.NumberOfItems64, category, "tests");

            Assert.True(PerformanceCounterCategory.Exists(category));
            counter.IncrementBy(3);
            Assert.Equal(3, counter.RawValue);
        }
    }
}
