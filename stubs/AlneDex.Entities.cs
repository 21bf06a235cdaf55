// Stand-in for the product's AlneDex.Entities and its database: the members the loader calls, over XML tables.
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Fenlalio.CommonLibrary.Common;
using Fenlalio.CommonLibrary.Entities;
using Fenlalio.CommonLibrary.Entities.Common;

namespace AlneDex.Entities.Community.Companies
{
    public class Company
    {
        public string Code;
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
        public MultilingualText Symbol;
        public MultilingualText Description;
        public string ExternalReference;
    }

    public class UnitOfMeasurementPack
    {
        public MultilingualText Description;
        public SupportDataAccessTypeEnum AccessType;
        public string OwnerCompanyCode;
        public BaseStateEnum ActivationState;
        public int UniqueIdentifier;
        public string DefaultLanguage;
        public EntityList<UnitOfMeasurement> UnitsOfMeasurement;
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
