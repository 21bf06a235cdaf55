// Stand-in for the product's entity library AlneDex.Entities and its database: only the members that the
// loader calls, with each table kept as an XML file in the data folder (Data/Companies.xml is written by the user).
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using AlneDex.Entities.Community.SupportData;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.CommonLibrary.Entities.Common;

namespace AlneDex.Entities.Community.Companies
{
    public class Company
    {
        public string Code { get; set; }
    }

    public static class CompanyGenerated
    {
        public static class Repository
        {
            public static Company GetCompanyByCode(string code) => XmlTables.Load<List<Company>>("Companies").FirstOrDefault(c => c.Code == code);
        }
    }
}

namespace AlneDex.Entities.Community.SupportData
{
    public enum SupportDataAccessTypeEnum
    {
        Restricted
    }

    public class UnitOfMeasurement
    {
        public MultilingualText Symbol { get; set; }
        public MultilingualText Description { get; set; }
        public string ExternalReference { get; set; }
    }

    public class UnitOfMeasurementPack
    {
        public MultilingualText Description { get; set; }
        public SupportDataAccessTypeEnum AccessType { get; set; }
        public string OwnerCompanyCode { get; set; }
        public BaseStateEnum ActivationState { get; set; }
        public int UniqueIdentifier { get; set; }
        public string DefaultLanguage { get; set; }
        public EntityList<UnitOfMeasurement> UnitsOfMeasurement { get; set; }
    }

    public static class UnitOfMeasurementPackGenerated
    {
        public static TransactionOptions DefaultTransactionOptions = new TransactionOptions();

        public static class Repository
        {
            public static UnitOfMeasurementPack GetUnitOfMeasurementPackByCompanyCode(string code) => XmlTables.Load<List<UnitOfMeasurementPack>>("UnitOfMeasurementPacks").FirstOrDefault(p => p.OwnerCompanyCode == code);

            public static void Save(UnitOfMeasurementPack pack)
            {
                List<UnitOfMeasurementPack> packs = XmlTables.Load<List<UnitOfMeasurementPack>>("UnitOfMeasurementPacks");
                packs.RemoveAll(p => p.UniqueIdentifier == pack.UniqueIdentifier);
                packs.Add(pack);
                XmlTables.Save("UnitOfMeasurementPacks", packs);
            }
        }
    }
}
