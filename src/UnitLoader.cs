/*
 * Adds a caller-supplied list of units of measurement to the pack owned by a company and saves
 * that pack; Main separately starts a Windows Forms window. The company is looked up by code
 * first. If the company already has a pack, units whose symbol is not yet present are appended to
 * it; otherwise a new restricted, active pack is built from the units. The passed-in unit objects
 * are modified in place before being stored. The save runs inside a BusinessTransaction wrapping a
 * TransactionScope, and progress lines go to the given TextWriter.
 */
using AlneDex.Entities.Community.Companies;
using AlneDex.Entities.Community.SupportData;

using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Aspose.Cells;
using Fenlalio.CommonLibrary.Collections;
using System.Transactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.BusinessTransactions;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.CommonLibrary.Entities.Common;

namespace AlneDex.Database.Marketplace.Migration.Units.Loading
{
    internal static class UnitLoader
    {
        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, so it comes ahead of Application.Run.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }

        /// <summary>
        /// Load unit of measurement packs.
        /// </summary>
        /// <param name="units">Units available for this company.</param>
        public static bool LoadUnitOfMeasurementPack(string unitOfMeasurementPackDescription, string unitOfMeasurementPackLanguage, string companyCode, CustomList<UnitOfMeasurement> units, TextWriter tw)
        {
            tw.WriteLine("Import Units: Start");
            Company company = CompanyGenerated.Repository.GetCompanyByCode(companyCode);
            UnitOfMeasurementPack unitOfMeasurementPack = new UnitOfMeasurementPack();
            // An unknown code is logged and then thrown, so nothing is loaded or saved and no
            // false result is returned.
            if(company == null)
            {
                tw.WriteLine("Load error: invalid company code");
                throw new Exception("Load error: invalid company code");
            }
            tw.WriteLine($"Company Code:{company.Code}");
            tw.WriteLine($"Unit Pack to import with {units.Count} units");
            bool success = false;
            // The company's current pack, if any, decides between merging and creating.
            var unitOfMeasurementPackExisting = UnitOfMeasurementPackGenerated.Repository.GetUnitOfMeasurementPackByCompanyCode(companyCode);
            if (unitOfMeasurementPackExisting != null)
            {
                tw.WriteLine($"Units for this company found.");
                tw.WriteLine($"Actual Unit Pack contains {unitOfMeasurementPackExisting.UnitsOfMeasurement.Count} units.");
                foreach (UnitOfMeasurement unit in units)
                {
                    // Existing units are matched on symbol ignoring case, and only unmatched ones
                    // are added. SingleOrDefault throws if the pack already holds two symbols that
                    // differ only in case.
                    if(unitOfMeasurementPackExisting.UnitsOfMeasurement.SingleOrDefault(p => p.Symbol.Value.ToLower() == unit.Symbol.Value.ToLower()) == null)
                    {
                        // For any language other than "en", each added unit gets its default
                        // description and symbol copied as the entry for that culture. An unknown
                        // culture name makes the CultureInfo constructor throw.
                        if(unitOfMeasurementPackLanguage != "en")
                        {
                            unit.Description.Values.Add(new CultureInfo(unitOfMeasurementPackLanguage), unit.Description.DefaultValue);
                            unit.Symbol.Values.Add(new CultureInfo(unitOfMeasurementPackLanguage), unit.Symbol.DefaultValue);
                        }
                        unitOfMeasurementPackExisting.UnitsOfMeasurement.Add(unit);
                    }
                }
                tw.WriteLine($"Added new units to Unit Pack. Now contains {unitOfMeasurementPackExisting.UnitsOfMeasurement.Count} units.");
                // The empty pack created at the start is discarded in favour of the merged one.
                unitOfMeasurementPack = unitOfMeasurementPackExisting;
            }
            else
            {
                tw.WriteLine($"Units for this company not found.");
                unitOfMeasurementPack = new UnitOfMeasurementPack()
                {
                    Description = unitOfMeasurementPackDescription,
                    AccessType = SupportDataAccessTypeEnum.Restricted,
                    OwnerCompanyCode = companyCode,
                    ActivationState = BaseStateEnum.Active,
                    UniqueIdentifier = Counter.NextValue(CounterName.GenericSupportData),
                    DefaultLanguage = "en"
                };
                // Unlike the unit entries, the pack description gets a culture entry even when the
                // language is "en".
                unitOfMeasurementPack.Description.Values.Add(new CultureInfo(unitOfMeasurementPackLanguage), unitOfMeasurementPack.Description.DefaultValue);
                if (unitOfMeasurementPackLanguage != "en") {
                    foreach (UnitOfMeasurement unit in units)
                    {
                        unit.Description.Values.Add(new CultureInfo(unitOfMeasurementPackLanguage), unit.Description.DefaultValue);
                        unit.Symbol.Values.Add(new CultureInfo(unitOfMeasurementPackLanguage), unit.Symbol.DefaultValue);
                        // ExternalReference is filled from the symbol only in this new-pack,
                        // non-"en" path.
                        unit.ExternalReference = unit.Symbol.DefaultValue;
                    }
                }
                // A new pack takes the first unit of each symbol, ignoring case.
                unitOfMeasurementPack.UnitsOfMeasurement = new EntityList<UnitOfMeasurement>(units.GroupBy(p => p.Symbol.Value.ToLower()).Select(g => g.First()));
                // For example, input symbols "kg", "KG" and "m" give a pack of two units, keeping
                // the first of "kg" and "KG".
                tw.WriteLine($"Unit Pack to import contains {unitOfMeasurementPack.UnitsOfMeasurement.Count} units");
            }

            tw.WriteLine("Execute Save Unit Pack Business Transaction.");
            // The loader's full type name identifies the caller of the business transaction.
            string fullyQualifiedName = typeof(UnitLoader).FullName;
            ApplicationInfo applicationInfo = new ApplicationInfo()
            {
                ClientApplicationName = CommonSettings.ApplicationName,
                ClientApplicationDateTime = DateTime.Now
            };
            using (BusinessTransaction businessTransaction = new BusinessTransaction(fullyQualifiedName, applicationInfo,
                    new SessionInfo() { ResponsibleUser = CommonSettings.SystemUserCode, LoggedCompanyCode = CommonSettings.SystemCompanyCode, CultureCode = CultureInfo.CurrentCulture.Name },
                    new ProcessInfo(), false))
            {
                // Required joins an ambient transaction if one exists and otherwise starts a new
                // one.
                using (TransactionScope transactionScope = new TransactionScope(TransactionScopeOption.Required, UnitOfMeasurementPackGenerated.DefaultTransactionOptions))
                {
                    UnitOfMeasurementPackGenerated.Repository.Save(unitOfMeasurementPack);
                    // The save is committed only if Complete is reached. If Save throws, disposing
                    // the scope rolls the work back and the exception leaves the method.
                    transactionScope.Complete();
                    success = true;
                }
            }
            // Because every failure surfaces as an exception, this line is reached only after a
            // completed save, so the method returns true whenever it returns.
            tw.WriteLine($"Save executed with:{success}");
            return success;
        }
    }
}
