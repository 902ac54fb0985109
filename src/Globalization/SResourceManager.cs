using System;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using TorroTia.Config;

namespace TorroTia.Globalization
{
    /// <summary>
    /// This class is a helper class that implements all
    /// localization stuff and provides simple localization
    /// methods.
    /// </summary>
    public class SResourceManager
    {        
        /// <summary>
        /// Settings are read once, when the type is first used. Later changes to culture, OEM name
        /// or product name are not seen by this class.
        /// </summary>
        static TorroTia.Properties.Settings settings = LoadSettingsSync.GetSharedLibSettings();
        /// <summary>
        /// Main string table, looked up by the name of an SStringResources value.
        /// </summary>
        static ResourceManager rm = new ResourceManager(typeof(TorroTia.Properties.Resources));
        /// <summary>
        /// Enum captions are kept in a separate resource table, keyed as LocalizeEnum builds them.
        /// </summary>
        static ResourceManager rmEnum = new ResourceManager("TorroTia.Properties.EnumResources", typeof(SResourceManager).Assembly);
        /// <summary>
        /// Stays null until AvailableCultureInfos is first read, then holds the result for the
        /// process lifetime.
        /// </summary>
        static IEnumerable<CultureInfo> _availableCultureInfos = null;


        /// <summary>
        /// Converts the valu of the specified object into a localized string
        /// </summary>
        /// <param name="enumValue">object must be an enum, else return empty string</param>
        /// <returns>Localized string</returns>
        public static string LocalizeEnum(object enumValue)
        {
            // A null argument throws here instead of returning an empty string, because GetType is
            // called on it.
            if (enumValue.GetType().IsEnum)
            {
                // The key joins the short enum type name and the member name. A member Active of
                // enum State gives "ENUM_State_Active", so renaming either means renaming the
                // resource entry.
                string id = "ENUM_" + enumValue.GetType().Name + "_" + enumValue.ToString();
                // No culture is passed, so the current UI culture of the thread decides the
                // language. A missing key gives null, not an empty string.
                return rmEnum.GetString(id);
            }
            else
                return "";
        }

        /// <summary>
        /// This method returns a localized string to the passed SStringResourceID.
        /// </summary>
        /// <param name="res">Type of the SStringResources.</param>
        /// <returns>Localized resource string.</returns>
        public static string Localize(SStringResources res)
        {
            // With no arguments, a resource text that contains a placeholder such as "{0}" makes
            // string.Format throw FormatException.
            return Localize(res, new object[0]);
        }

        /// <summary>
        /// This method returns a localized string to the passed SStringResources.
        /// </summary>
        /// <param name="res">Type of the SStringResources.</param>
        /// <param name="arg0">Argument for the method.</param>
        /// <returns>Localized resource string.</returns>
        public static string Localize(SStringResources res, object arg0)
        {
            return Localize(res, new object[] { arg0 });
        }

        /// <summary>
        /// This method returns a localized string to the passed SStringResources.
        /// </summary>
        /// <param name="res">Type of the SStringResources.</param>
        /// <param name="arg0">Argument for the method.</param>
        /// <param name="arg1">Argument for the method.</param>
        /// <returns>Localized resource string.</returns>
        public static string Localize(SStringResources res, object arg0, object arg1)
        {
            return Localize(res, new object[] { arg0, arg1 });
        }

        /// <summary>
        /// This method returns a localized string to the passed SStringResources.
        /// </summary>
        /// <param name="res">Type of the SStringResources.</param>
        /// <param name="arg0">Argument for the method.</param>
        /// <param name="arg1">Argument for the method.</param>
        /// <param name="arg2">Argument for the method.</param>
        /// <returns>Localized resource string.</returns>
        public static string Localize(SStringResources res, object arg0, object arg1, object arg2)
        {
            return Localize(res, new object[] { arg0, arg1, arg2 });
        }

        /// <summary>
        /// This method returns a localized string to the passed SStringResources.
        /// </summary>
        /// <param name="res">Type of the SStringResources.</param>
        /// <param name="args">Argument array for the message</param>
        /// <returns>Localized resource string.</returns>
        public static string Localize(SStringResources res, object[] args)
        {
            string resourceID;
            // These two IDs are answered from settings and skip the resource lookup and
            // formatting, so args are ignored.
            if (res == SStringResources.OEMName)
                return settings.OEMName;
            else if (res == SStringResources.IDS_SHARENAME)
                return settings.ProductName;
            else
                resourceID = res.ToString();

            // A CultureInfo is built from the configured name on every call. An unknown name
            // throws CultureNotFoundException.
            string ret = rm.GetString(resourceID, new CultureInfo(settings.Culture));
            if (ret == null)
            {
                // A missing key is recorded, and the ID itself then becomes the format string, so
                // callers get text instead of null. Braces in an ID would be read as placeholders.
                SMissingResources.AddMissingResource(resourceID);

                return string.Format(resourceID, args);
            }
            else
                return string.Format(ret, args);
        }

        /// <summary>
        /// Returns localized resource string from a different culture
        /// </summary>
        /// <param name="cultureInfo"></param>
        /// <param name="resourceId"></param>
        /// <returns></returns>
        public static string Localize(CultureInfo cultureInfo, string resourceId)
        {
            // Only the neutral "de" culture is mapped to "de-DE". Other neutral cultures are
            // looked up as given.
            if (cultureInfo.ToString().Equals("de"))
            {
                cultureInfo = new CultureInfo("de-DE");
            }
            string ret = rm.GetString(resourceId, cultureInfo);
            if (ret == null)
            {
                SMissingResources.AddMissingResource(resourceId);
                // Unlike the SStringResources overloads, neither path applies string.Format.
                return resourceId;
            }
            else
            {
                return ret;
            }
        }

        /// <summary>
        /// Returns a localized string
        /// </summary>
        /// <param name="IDS">String resource ID</param>
        /// <returns>localized string</returns>
        public static string Localize(string IDS)
        {
            // An unknown ID returns null here and is not recorded as missing.
            return rm.GetString(IDS, new CultureInfo(settings.Culture));
        }
        
        /// <summary>
        /// gets the current culture
        /// </summary>
        /// <returns>current culture</returns>
        public static CultureInfo Culture()
        {
            return new CultureInfo(settings.Culture);
        }

        public static IEnumerable<CultureInfo> AvailableCultureInfos
        {
            get
            {
                if (_availableCultureInfos != null)
                {
                    return _availableCultureInfos;
                }
                else
                {
                    HashSet<CultureInfo> availableCultureInfos = new HashSet<CultureInfo>();
                    // Every culture known to the runtime is probed, and only those with a resource
                    // set of their own are kept.
                    foreach (CultureInfo cultureInfo in CultureInfo.GetCultures(CultureTypes.AllCultures))
                    {
                        // tryParents false keeps a culture from qualifying through its parent or
                        // the neutral resources. createIfNotExists true loads its satellite if one
                        // exists.
                        if (rm.GetResourceSet(cultureInfo, true, false) != null)
                        {
                            //default #CA1: add pseudolocale "en" to available cultures
                            //this unintensionally also adds pseudolocale "iv-IV" which shouldn't be available in the Vienna Web UI
                            if (cultureInfo.TwoLetterISOLanguageName == "iv")
                            {
                                // The language name "iv" belongs to the invariant culture, i.e.
                                // the neutral resources, which are listed as "en-US" and "en". The
                                // HashSet keeps a single entry if a real en-US satellite is found
                                // too.
                                availableCultureInfos.Add(new CultureInfo("en-US"));
                                availableCultureInfos.Add(new CultureInfo("en"));
                            }
                            else
                            {
                                availableCultureInfos.Add(cultureInfo);
                            }
                        }
                    }
                    // Frees the resource sets loaded only for probing. Later lookups load again
                    // what they need.
                    rm.ReleaseAllResources();
                    _availableCultureInfos = availableCultureInfos;
                    return availableCultureInfos;
                }
            }
        }
    }
}
