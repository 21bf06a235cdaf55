// Stand-in for the maker's Fenlalio.CommonLibrary, not served: the members the loader calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace Fenlalio.CommonLibrary.Collections
{
    public class CustomList<T> : List<T>
    {
    }
}

namespace Fenlalio.CommonLibrary.Entities
{
    public class EntityList<T> : List<T>
    {
        public EntityList()
        {
        }

        public EntityList(IEnumerable<T> items) : base(items)
        {
        }
    }
}

namespace Fenlalio.CommonLibrary.Entities.Common
{
    public enum BaseStateEnum
    {
        Active
    }

    public class MultilingualText
    {
        public string DefaultValue;
        public CultureTexts Values = new CultureTexts();
        public string Value => Values.FirstOrDefault(v => v.Culture == CultureInfo.CurrentUICulture.Name)?.Text ?? DefaultValue;

        public static implicit operator MultilingualText(string text) => new MultilingualText() { DefaultValue = text };
    }

    public class CultureTexts : List<CultureText>
    {
        public void Add(CultureInfo culture, string text) => Add(new CultureText() { Culture = culture.Name, Text = text });
    }

    public class CultureText
    {
        public string Culture;
        public string Text;
    }
}

namespace Fenlalio.CommonLibrary.Common
{
    public enum CounterName
    {
        GenericSupportData
    }

    public static class Counter
    {
        public static int NextValue(CounterName name)
        {
            int value = XmlTables.Load<int>(name.ToString()) + 1;
            XmlTables.Save(name.ToString(), value);
            return value;
        }
    }

    public static class CommonSettings
    {
        public const string ApplicationName = "UnitLoader";
        public const string SystemUserCode = "SYSTEM";
        public const string SystemCompanyCode = "SYSTEM";
    }

    public static class XmlTables
    {
        public static string Folder = "Data";

        public static T Load<T>(string table) where T : new()
        {
            string path = Path.Combine(Folder, table + ".xml");
            return File.Exists(path) ? (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(File.ReadAllText(path))) : new T();
        }

        public static void Save<T>(string table, T rows)
        {
            Directory.CreateDirectory(Folder);
            using (FileStream stream = File.Create(Path.Combine(Folder, table + ".xml")))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, rows);
            }
        }
    }
}

// Plain stand-in: a business transaction does nothing.
namespace Fenlalio.CommonLibrary.BusinessTransactions
{
    public class ApplicationInfo
    {
        public string ClientApplicationName;
        public DateTime ClientApplicationDateTime;
    }

    public class SessionInfo
    {
        public string ResponsibleUser;
        public string LoggedCompanyCode;
        public string CultureCode;
    }

    public class ProcessInfo
    {
    }

    public class BusinessTransaction : IDisposable
    {
        public BusinessTransaction(string name, ApplicationInfo applicationInfo, SessionInfo sessionInfo, ProcessInfo processInfo, bool enabled)
        {
        }

        public void Dispose()
        {
        }
    }
}
