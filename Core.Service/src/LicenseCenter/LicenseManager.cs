using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Core.Contract.LicenseCenter;

namespace Core.Service.LicenseCenter
{
    /// <summary>
    /// Reads the licence file that lies next to the application (the first *.license file in its
    /// folder). The file's layout read here is XML: License with Type, ExpirationDate,
    /// LicenseServerUrl and Information elements (Key attribute). A concurrent licence is accepted
    /// only by its licence server (see TraccLicenseService); an individual licence must carry the
    /// licence maker's signature, and the key that checks it is not part of this code base, so no
    /// individual licence file passes here.
    /// </summary>
    public class LicenseManager : ILicenseManager
    {
        private const string LicenseExtension = ".license";

        private LicenseStatusEnum _licenseStatus = LicenseStatusEnum.NotEvaluated;
        private LicenseTypeEnum _licenseType;
        private DateTime _expirationDate;
        private string _licenseServerUrl;
        private Dictionary<string, string> _extraLicenseInformation = new Dictionary<string, string>();

        public event EventHandler LicenseLoaded;

        public Task ImportLicenseAsync(string licenseFileAddress)
        {
            return Task.Run(() => File.Copy(licenseFileAddress, Path.Combine(AppContext.BaseDirectory, Path.GetFileName(licenseFileAddress)), true));
        }

        /// <summary>
        /// Reads the licence file again and raises LicenseLoaded with the status it gives.
        /// </summary>
        public LicenseStatusEnum LoadLicense()
        {
            _licenseStatus = ReadLicenseFile(GetLicenseFileAddress());
            LicenseLoaded?.Invoke(this, EventArgs.Empty);
            return _licenseStatus;
        }

        private LicenseStatusEnum ReadLicenseFile(string licenseFileAddress)
        {
            if (licenseFileAddress == null)
            {
                return LicenseStatusEnum.LicenseFileNotFound;
            }

            XElement license;
            try
            {
                license = XDocument.Load(licenseFileAddress).Root;
            }
            catch (XmlException)
            {
                return LicenseStatusEnum.InvalidLicenseFile;
            }
            if (license.Name != "License" || !Enum.TryParse((string)license.Element("Type"), out _licenseType))
            {
                return LicenseStatusEnum.InvalidLicenseFile;
            }

            DateTime.TryParse((string)license.Element("ExpirationDate"), CultureInfo.InvariantCulture, DateTimeStyles.None, out _expirationDate);
            _licenseServerUrl = (string)license.Element("LicenseServerUrl");
            _extraLicenseInformation = license.Elements("Information").ToDictionary(e => (string)e.Attribute("Key") ?? string.Empty, e => e.Value);

            if (_licenseType == LicenseTypeEnum.Concurrent)
            {
                return Uri.TryCreate(_licenseServerUrl, UriKind.Absolute, out var url) && (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps)
                    ? LicenseStatusEnum.FoundLicenseServerUrl
                    : LicenseStatusEnum.InvalidLicenseServerUrl;
            }

            // The signature of any other licence cannot be checked here (see the class summary).
            return LicenseStatusEnum.InvalidLicenseFile;
        }

        public LicenseStatusEnum GetLicenseStatus()
        {
            return _licenseStatus;
        }

        public string GetLicenseExtension()
        {
            return LicenseExtension;
        }

        public string GetHardwareId()
        {
            return PointMap.Licensing.Hardware.GetUniqueHardwareId();
        }

        public Dictionary<string, string> GetExtraLicenseInformation()
        {
            return _extraLicenseInformation;
        }

        public DateTime GetExpirationDate()
        {
            return _expirationDate;
        }

        public LicenseTypeEnum GetLicenseType()
        {
            return _licenseType;
        }

        public string GetLicenseServerUrl()
        {
            return _licenseServerUrl;
        }

        /// <summary>
        /// The first *.license file in the application's folder, or null when there is none.
        /// </summary>
        public string GetLicenseFileAddress()
        {
            return Directory.GetFiles(AppContext.BaseDirectory, "*" + LicenseExtension).OrderBy(f => f, StringComparer.Ordinal).FirstOrDefault();
        }
    }
}
