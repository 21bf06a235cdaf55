/*
 * Runs UnitLoader.LoadUnitOfMeasurementPack against XML tables in a fresh temporary folder, with
 * company C1 seeded. The tests check the saved fields of a new pack and check that a later load
 * adds only symbols missing regardless of case. They also check that an unknown company is logged,
 * thrown and saves no pack.
 */
using AlneDex.Database.Marketplace.Migration.Units.Loading;
using AlneDex.Entities.Community.SupportData;

using System;
using System.IO;
using System.Linq;

using Fenlalio.CommonLibrary.Collections;
using Fenlalio.CommonLibrary.Common;
using Xunit;

public class UnitLoaderTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own list to add to.
    /// </summary>
    private readonly CustomList<UnitOfMeasurement> units = Form1.ReadUnits("units.xlsx");

    public UnitLoaderTests()
    {
        // A new GUID-named folder per test means no earlier packs or counter value, which the
        // expected identifier 1 relies on.
        Directory.CreateDirectory(XmlTables.Folder = Path.GetTempPath() + Guid.NewGuid());
        File.WriteAllText(Path.Combine(XmlTables.Folder, "Companies.xml"), "<ArrayOfCompany><Company><Code>C1</Code></Company></ArrayOfCompany>");
    }

    private static UnitOfMeasurementPack SavedPack() => UnitOfMeasurementPackGenerated.Repository.GetUnitOfMeasurementPackByCompanyCode("C1");

    [Fact]
    public void NewPackHoldsTheWorkbookUnits()
    {
        Assert.True(UnitLoader.LoadUnitOfMeasurementPack("Pack", "it", "C1", units, new StringWriter()));

        UnitOfMeasurementPack pack = SavedPack();
        // The pack's default language is expected to stay en, while its description takes the
        // passed culture it.
        Assert.Equal("C1 Restricted Active en 1 it", $"{pack.OwnerCompanyCode} {pack.AccessType} {pack.ActivationState} {pack.DefaultLanguage} {pack.UniqueIdentifier} {pack.Description.Values.Single().Culture}");
        Assert.Equal(new[] { "kg Kilogram kg it it", "m Metre m it it", "l Litre l it it" }, pack.UnitsOfMeasurement.Select(u => $"{u.Symbol.DefaultValue} {u.Description.DefaultValue} {u.ExternalReference} {u.Symbol.Values.Single().Culture} {u.Description.Values.Single().Culture}"));
    }

    [Fact]
    public void SecondLoadAddsOnlyMissingSymbolsIgnoringCase()
    {
        // KG differs from the workbook's kg only in case, and the expected list shows it is never
        // saved.
        units.Add(new UnitOfMeasurement() { Symbol = "KG" });
        UnitLoader.LoadUnitOfMeasurementPack("Pack", "en", "C1", units, new StringWriter());
        // Upper-casing every symbol checks that the second load matches existing symbols ignoring
        // case, so only new is added.
        units.ForEach(u => u.Symbol = u.Symbol.DefaultValue.ToUpper());
        units.Add(new UnitOfMeasurement() { Symbol = "new" });

        UnitLoader.LoadUnitOfMeasurementPack("Pack", "en", "C1", units, new StringWriter());

        Assert.Equal(new[] { "kg", "m", "l", "new" }, SavedPack().UnitsOfMeasurement.Select(u => u.Symbol.DefaultValue));
    }

    [Fact]
    public void UnknownCompanyIsLoggedAndThrownAndNothingSaved()
    {
        StringWriter tw = new StringWriter();

        Exception ex = Assert.Throws<Exception>(() => UnitLoader.LoadUnitOfMeasurementPack("Pack", "en", "C2", units, tw));

        Assert.Contains(ex.Message, tw.ToString());
        // No pack table file means the failed load wrote nothing.
        Assert.False(File.Exists(Path.Combine(XmlTables.Folder, "UnitOfMeasurementPacks.xml")));
    }
}
