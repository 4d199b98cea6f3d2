/*
 * Translates between game enums and the strings the rest of the game uses: ad type names, scene
 * names, status image filenames, card sprite filenames, card display names and sort labels. Each
 * mapping is a private static dictionary filled when the type initializes, so every method is
 * static and needs no instance of the component. Most lookups guard with ContainsKey or
 * ContainsValue, log, and fall back to a sentinel such as an enum NULL member, an empty string, a
 * null sprite or the text "null". Reverse lookups from string to enum test ContainsValue first and
 * then scan the map for the first exact match.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from MonoBehaviour yet holds only static state and static methods; nothing here uses
/// per-instance fields or Unity callbacks, so the lookups behave the same whether or not the
/// component is attached anywhere.
/// </summary>
public class EnumHelper : MonoBehaviour
{
    /// <summary>
    /// Each value is the enum member's own ToString name, so GetAdTypeEnumFromString accepts
    /// exactly those member names, e.g. "Video" maps back to AdType.Video, while members left out
    /// of the map, such as NULL, cannot be reached from a string.
    /// </summary>
    private static Dictionary<AdType, string> enumToAdTypeMap = new Dictionary<AdType, string>
    {
        // ADVERTISE ADS /////////////////////////////////////////////////
        // Main ad delivery types
        { AdType.Video, AdType.Video.ToString() },
        { AdType.Image, AdType.Image.ToString() },
        
    };

    /// <summary>
    /// Same pattern as the ad type map, for image ad content; only the four listed members resolve
    /// from a string, and matching is case-sensitive, so "setuplogo" falls through to
    /// AdImageType.NULL.
    /// </summary>
    private static Dictionary<AdImageType, string> enumToAdImageTypeMap = new Dictionary<AdImageType, string>
    {
        // ADVERTISE ADS /////////////////////////////////////////////////
        // Image ad content types
        { AdImageType.GameBoardLarge,    AdImageType.GameBoardLarge.ToString() },
        { AdImageType.GameBoardMedium,    AdImageType.GameBoardMedium.ToString() },
        { AdImageType.GameBoardLogo,     AdImageType.GameBoardLogo.ToString()  },
        { AdImageType.SetupLogo,         AdImageType.SetupLogo.ToString() },
    };

    /// <summary>
    /// Video ad content names, again mirroring ToString; a new AdVideoType member needs an entry
    /// here, or GetAdVideoTypeEnumFromString logs an error and returns NULL for its name.
    /// </summary>
    private static Dictionary<AdVideoType, string> enumToAdVideoTypeMap = new Dictionary<AdVideoType, string>
    {
        // ADVERTISE ADS /////////////////////////////////////////////////
        // Video ad content types
        { AdVideoType.Intro,             AdVideoType.Intro.ToString() },
        { AdVideoType.IncentiveShort,    AdVideoType.IncentiveShort.ToString() },
        { AdVideoType.IncentiveMedium,   AdVideoType.IncentiveMedium.ToString() },
        { AdVideoType.IncentiveLong,     AdVideoType.IncentiveLong.ToString() },
        { AdVideoType.CommercialShort,   AdVideoType.CommercialShort.ToString() },
        { AdVideoType.CommercialMedium,  AdVideoType.CommercialMedium.ToString() },
        { AdVideoType.CommercialLong,    AdVideoType.CommercialLong.ToString() },
        
    };

    /// <summary>
    /// Values are image filenames, not sprites: GetStatusSprite prefixes them with the StatusImages
    /// resource folder before loading, so each string must match a sprite asset name under that
    /// path.
    /// </summary>
    private static Dictionary<InputStatus, string> enumToStatusSpriteMap = new Dictionary<InputStatus, string>
    {
        // ADVERTISE ADS Account Creation Program /////////////////////////////////////////////////
        // Status displays appear on white background
        { InputStatus.OK,        "OK"      },
        { InputStatus.Error,     "Error"   },
    };

    /// <summary>
    /// Values are the scene names handed back by GetSceneNameFromEnum; a SceneType with no entry
    /// here makes that method log an error and return an empty string.
    /// </summary>
    private static Dictionary<SceneType, string> enumToSceneNameMap = new Dictionary<SceneType, string>
    {
        // ADVERTISE ADS //////////////////////////////////////////////
        { SceneType.SplashBoot,     "GameSplashBoot" },   // 0   The first splash image beneath the studio logo
        { SceneType.SplashIntro,    "GameSplashIntro"},   // 1   Right before the Main Menu showing the studio and Game logo
        { SceneType.SplashOutro,    "GameSplashOutro"},   // 2   After win/loss a splash ad appears to commercialize our games
        // DEFAULT GAME SCENES //////////////////////////////////////////////
        { SceneType.MainMenu,       "MainMenu" },  // X   Title Screen and Options defined here for win/loss and post-game energy/cash incentives
        { SceneType.Gameplay,       "Gameplay" },  // X   Configurable, extendable game play section
        { SceneType.DeckBuilder,    "DeckBuilder" },  // X   Add, remove menus and database operations for individual customizing of game
        { SceneType.Tutorial,       "Tutorial" },     // X   Tutorial beginner scene.
    };

    #region CARD ENUM HELPER FUNCTIONS
    // Mapping from card enum to card sprite filenames that may not match the display name
    private static Dictionary<CardName, string> enumToFilenameMap = new Dictionary<CardName, string>
    {
        { CardName.AdvancedPersistentThreat,    "Advanced_Persistent_Threat" },
        { CardName.AdvancedPersistentDoS,       "Advanced_Persistent_DoS" },
        { CardName.AdvancedThreatMonitoring,    "Advanced_Threat_Monitoring" },
        { CardName.All_In_OneComputer,          "All-In-One_Computer" },
        { CardName.AntiMalwareNotUpdated,       "Anti-Malware_Not_Updated" },
        { CardName.AntiMalware__Virus,          "Anti-Malware_Virus" },
        { CardName.AttendSecurityConference,    "Attend_Security_Conference" },
        { CardName.BackupFailure,               "Backup_Failure" },
        { CardName.BackupPowerGenerator,        "Backup_Power_Generator" },
        { CardName.BudgetCuts,                  "Budget_Cuts" },
        { CardName.BudgetIncreased,             "Budget_Increased" },       
        { CardName.CERT,                        "CERT" },
        { CardName.CISO,                        "CISO" },       
        { CardName.CyberPatriot,                "CyberPatriot" },
        { CardName.CyberThreatAnalysis,         "Cyber_Threat_Analysis" },
        { CardName.DataBackup,                  "Data_Backup" },
        { CardName.DataDestruction,             "Data_Destruction" },
        { CardName.DataDisposalPolicy,          "Data_Disposal_Policy" },
        { CardName.DataExfiltration,            "Data_Exfiltration" },
        { CardName.DatabaseServer,              "Database_Server" },
        { CardName.DedicatedServer,             "Dedicated_Server" },
        { CardName.DefenseInDepth,              "Defense_In_Depth" },
        { CardName.DenialOfService,             "Denial_Of_Service_(DoS)" },
        { CardName.DesktopComputer,             "Desktop_Computer" },
        { CardName.DigitalMediaArchive,         "Digital_Media_Archive" },
        { CardName.DumpsterDive,                "Dumpster_Dive" },
        { CardName.Encryption,                  "Encryption" },
        { CardName.EnhancedThreatProtection,    "Enhanced_Threat_Protection" },
        { CardName.ExtremeOverheating,          "Extreme_Overheating" },
        { CardName.FailedCertification,         "Failed_Certification" },
        { CardName.FinancialData,               "Financial_Data" },
        { CardName.Firewall,                    "Firewall" },
        { CardName.FirewallNotUpdated,          "Firewall_Rules_Not_Updated" },
        { CardName.FootPrinting,                "Footprinting" },
        { CardName.ForgotToPatchOS,             "Forgot_To_Patch_OS" },
        { CardName.Hacktivist,                  "Hacktivist" },
        { CardName.HardwareFailure,             "Hardware_Failure" },
        { CardName.Honeypot,                    "Honeypot" },
        { CardName.Host_BasedFirewall,          "Host-Based_Firewall" },
        { CardName.ILoveYouVirus,               "_I_Love_You__Virus" },
        { CardName.InformationSecurityAnalyst,  "Information_Security_Analyst" },
        { CardName.InformationSharing,          "Information_Sharing" },
        { CardName.IntelligenceDrivenDefense,   "Intelligence_Driven_Defense" },
        { CardName.ISAOMembership,              "ISAO_Membership" },
        { CardName.ISPConnection,               "ISP_Connection" },
        { CardName.ITSecurityConsultant,        "IT_Security_Consultant" },
        { CardName.ITSecurityEngineer,          "IT_Security_Engineer" },
        { CardName.Keylogger,                   "Keylogger" },
        { CardName.LaptopComputer,              "Laptop_Computer" },
        { CardName.OSUpdate,                    "OS_Update_Patch" },
        { CardName.MaliciousApp,                "Malicious_App" },
        { CardName.MobileDeviceManagement,      "Mobile_Device_Management" },
        { CardName.PasswordCracked,             "Password_Cracked" },
        { CardName.PenetrationTester,           "Penetration_Tester" },
        { CardName.Phishing,                    "Phishing" },
        { CardName.PhishingTraining,            "Phishing_Training" },
        { CardName.PingFlood,                   "Ping_Flood" },
        { CardName.PingofDeath,                 "Ping_of_Death" },
        { CardName.PolymorphicMalware,          "Polymorphic_Malware" },
        { CardName.PoorEncryptionKey,           "Poor_Encryption_Key" },
        { CardName.PowerOutage,                 "Power_Outage" },
        { CardName.PrivacyViolation,            "Privacy_Violation" },
        { CardName.Ransomware,                  "Ransomware" },
        { CardName.RecruitmentDrive,            "Recruitment_Drive" },
        { CardName.RedundantSystem,             "Redundant_System" },
        { CardName.RogueEmployee,               "Rogue_Employee" },
        { CardName.RogueEmployeeAlternate,      "Rogue_Employee" },
        { CardName.ScholarshipForService,       "Scholarship_For_Service" },
        { CardName.ScientificResearch,          "Scientific_Research" },
        { CardName.SecurityManager,             "Security_Manager"},
        { CardName.SecuritySystemsAdmin,        "Security_Systems_Admin" },
        { CardName.SecurityTraining,            "Security_Training"},
        { CardName.Smartphone,                  "Smartphone" },
        { CardName.Smishing,                    "Smishing" },
        { CardName.SpearPhishing,               "Spear_Phishing" },
        { CardName.SpoofedScan,                 "Spoofed_Scan" },
        { CardName.Spoofing__Hacking,           "Spoofing_Hacking" },
        { CardName.Spyware,                     "Spyware" },
        { CardName.StrategicPlanning,           "Strategic_Planning" },
        { CardName.Tablet,                      "Tablet" },
        { CardName.ThreatAnalysis,              "Threat_Analysis" },
        { CardName.Two_FactorAuthentication,    "Two_Factor_Authentication" },
        { CardName.TrojanHorseMalware,          "Trojan_Horse" },
        { CardName.UnscheduledMaintenance,      "Unscheduled_Maintenance" },
        { CardName.WirelessRouter,              "Wireless_Router" },
        { CardName.WirelessSniffing,            "Wireless_Sniffing" },
        { CardName.ZeroDayExploit,              "Zero-Day_Exploit" },
    };

    // Mapping from card enum to card display names
    private static Dictionary<CardName, string> enumToDisplayNameMap = new Dictionary<CardName, string>
    {
        { CardName.AdvancedPersistentThreat,    "Advanced Persistent Threat" },
        { CardName.AdvancedPersistentDoS,       "Advanced Persistent DoS" },
        { CardName.AdvancedThreatMonitoring,    "Advanced Threat Monitoring" },
        { CardName.All_In_OneComputer,          "All-In-One Computer" },
        { CardName.AntiMalwareNotUpdated,       "Anti-Malware Not Updated" },
        { CardName.AntiMalware__Virus,          "Anti-Malware/Virus" },
        { CardName.AttendSecurityConference,    "Attend Security Conference" },
        { CardName.BackupFailure,               "Backup Failure" },
        { CardName.BackupPowerGenerator,        "Backup Power Generator" },
        { CardName.BudgetCuts,                  "Budget Cuts" },
        { CardName.BudgetIncreased,             "Budget Increased" },
        { CardName.CERT,                        "CERT" },
        { CardName.CISO,                        "CISO" },
        { CardName.CyberPatriot,                 "CyberPatriot"},
        { CardName.CyberThreatAnalysis,          "Cyber Threat Analysis"},
        { CardName.DataBackup,                  "Data Backup" },
        { CardName.DataDestruction,             "Data Destruction" },
        { CardName.DataDisposalPolicy,          "Data Disposal Policy" },
        { CardName.DataExfiltration,            "Data Exfiltration" },
        { CardName.DatabaseServer,              "Database Server" },
        { CardName.DedicatedServer,             "Dedicated Server" },
        { CardName.DefenseInDepth,              "Defense In Depth" },
        { CardName.DenialOfService,             "Denial Of Service (DoS)" },
        { CardName.DesktopComputer,             "Desktop Computer" },
        { CardName.DigitalMediaArchive,         "Digital Media Archive" },
        { CardName.DumpsterDive,                "Dumpster Dive" },
        { CardName.Encryption,                  "Encryption" },
        { CardName.EnhancedThreatProtection,    "Enhanced Threat Protection" },
        { CardName.ExtremeOverheating,          "Extreme Overheating" },
        { CardName.FailedCertification,         "Failed Certification" },
        { CardName.FinancialData,               "Financial Data" },
        { CardName.Firewall,                    "Firewall" },
        { CardName.FirewallNotUpdated,          "Firewall Rules Not Updated" },
        { CardName.FootPrinting,                "FootPrinting" },
        { CardName.ForgotToPatchOS,             "Forgot To Patch OS" },
        { CardName.Hacktivist,                  "Hacktivist" },
        { CardName.HardwareFailure,             "Hardware Failure" },
        { CardName.Honeypot,                    "Honeypot" },
        { CardName.Host_BasedFirewall,          "Host-Based Firewall" },
        { CardName.ILoveYouVirus,               "\"I Love You\" Virus" },
        { CardName.InformationSecurityAnalyst,  "Information Security Analyst" },
        { CardName.InformationSharing,          "Information Sharing" },
        { CardName.IntelligenceDrivenDefense,   "Intelligence Driven Defense" },
        { CardName.ISAOMembership,              "ISAO Membership" },
        { CardName.ISPConnection,               "ISP Connection" },
        { CardName.ITSecurityConsultant,        "IT Security Consultant" },
        { CardName.ITSecurityEngineer,          "IT Security Engineer" },
        { CardName.Keylogger,                   "Keylogger" },
        { CardName.LaptopComputer,              "Laptop Computer" },
        { CardName.OSUpdate,                    "OS Update/Patch" },
        { CardName.MaliciousApp,                "Malicious App" },
        { CardName.MobileDeviceManagement,      "Mobile Device Management" },
        { CardName.PasswordCracked,             "Password Cracked" },
        { CardName.PenetrationTester,           "Penetration Tester" },
        { CardName.Phishing,                    "Phishing" },
        { CardName.PhishingTraining,            "Phishing Training" },
        { CardName.PingFlood,                   "Ping Flood" },
        { CardName.PingofDeath,                 "Ping of Death" },
        { CardName.PolymorphicMalware,          "Polymorphic Malware" },
        { CardName.PoorEncryptionKey,           "Poor Encryption Key" },
        { CardName.PowerOutage,                 "Power Outage" },
        { CardName.PrivacyViolation,            "Privacy Violation" },
        { CardName.Ransomware,                  "Ransomware" },
        { CardName.RecruitmentDrive,            "Recruitment Drive" },
        { CardName.RedundantSystem,             "Redundant System" },
        { CardName.RogueEmployee,               "Rogue Employee" },
        { CardName.RogueEmployeeAlternate,      "Rogue Employee" },
        { CardName.ScholarshipForService,       "Scholarship For Service" },
        { CardName.ScientificResearch,          "Scientific Research" },
        { CardName.SecurityManager,             "Security Manager"},
        { CardName.SecuritySystemsAdmin,        "Security Systems Admin" },
        { CardName.SecurityTraining,            "Security Training"},
        { CardName.Smartphone,                  "Smartphone" },
        { CardName.Smishing,                    "Smishing" },
        { CardName.SpearPhishing,               "Spear Phishing" },
        { CardName.SpoofedScan,                 "Spoofed Scan" },
        { CardName.Spoofing__Hacking,           "Spoofing/Hacking" },
        { CardName.Spyware,                     "Spyware"},
        { CardName.StrategicPlanning,           "Strategic Planning" },
        { CardName.Tablet,                      "Tablet" },
        { CardName.ThreatAnalysis,              "Threat Analysis" },
        { CardName.Two_FactorAuthentication,    "Two-Factor Authentication" },
        { CardName.TrojanHorseMalware,          "Trojan Horse" },
        { CardName.UnscheduledMaintenance,      "Unscheduled Maintenance" },
        { CardName.WirelessRouter,              "Wireless Router" },
        { CardName.WirelessSniffing,            "Wireless Sniffing" },
        { CardName.ZeroDayExploit,              "Zero-Day Exploit" },
    };

    /// <summary>
    /// Labels for sort options, e.g. SortType.CardValue reads "Point Value"; unlike the other maps,
    /// this one is read by GetSortTypeAsString without a ContainsKey guard.
    /// </summary>
    private static Dictionary<SortType, string> sortStringMap = new Dictionary<SortType, string>
    {
        { SortType.CardName,  "Name" },
        { SortType.CardType,  "Type" },
        { SortType.CardValue, "Point Value" },
        { SortType.CardCost,  "Cost" },
        { SortType.Quantity,  "Quantity" }
    };

    /// <summary>
    /// Reverse lookup from an ad type name to AdType. ContainsValue does a full scan just to decide
    /// whether to log and bail out; the foreach then scans again for the matching key. A null
    /// argument matches no value, so it also takes the error path and returns AdType.NULL rather
    /// than throwing.
    /// </summary>
    public static AdType GetAdTypeEnumFromString(string typeString)
    {
        // Default result; it is overwritten only when the loop finds a match, which the
        // ContainsValue guard already guarantees will happen.
        AdType type = AdType.NULL;
        if (!enumToAdTypeMap.ContainsValue(typeString))
        {
            // no enum was found with name typeString
            Debug.LogError("No enum found for given ad type: " + typeString);
            return AdType.NULL;
        }
        // String.Equals here is ordinal and case-sensitive, and the break keeps the first key
        // whose value matches; with ToString-derived values no two keys share a value, so at most
        // one can match.
        foreach (AdType newType in enumToAdTypeMap.Keys)
        {
            if (enumToAdTypeMap[newType].Equals(typeString))
            {
                type = newType;
                break;
            }
        }
        return type;
    }

    /// <summary>
    /// Same two-pass lookup as GetAdTypeEnumFromString, over image ad names; unknown or null input
    /// logs an error and yields AdImageType.NULL.
    /// </summary>
    public static AdImageType GetAdImageTypeEnumFromString(string typeString)
    {
        AdImageType type = AdImageType.NULL;
        if (!enumToAdImageTypeMap.ContainsValue(typeString))
        {
            // no enum was found with name typeString
            Debug.LogError("No enum found for given ad type: " + typeString);
            return AdImageType.NULL;
        }
        foreach (AdImageType newType in enumToAdImageTypeMap.Keys)
        {
            if (enumToAdImageTypeMap[newType].Equals(typeString))
            {
                type = newType;
                break;
            }
        }

        return type;
    }

    /// <summary>
    /// Same two-pass lookup over video ad names; e.g. "IncentiveShort" returns
    /// AdVideoType.IncentiveShort, while "Incentive Short" with a space logs an error and returns
    /// AdVideoType.NULL.
    /// </summary>
    public static AdVideoType GetAdVideoTypeEnumFromString(string typeString)
    {
        AdVideoType type = AdVideoType.NULL;
        if (!enumToAdVideoTypeMap.ContainsValue(typeString))
        {
            // no enum was found with name typeString
            Debug.LogError("No enum found for given ad type: " + typeString);
            return AdVideoType.NULL;
        }
        foreach (AdVideoType newType in enumToAdVideoTypeMap.Keys)
        {
            if (enumToAdVideoTypeMap[newType].Equals(typeString))
            {
                type = newType;
                break;
            }
        }

        return type;
    }


    /// <summary>
    /// Forward lookup from SceneType to its scene name; an unmapped value logs an error and returns
    /// the empty name below instead of throwing.
    /// </summary>
    public static string GetSceneNameFromEnum(SceneType scene)
    {
        string name = "";
        if (!enumToSceneNameMap.ContainsKey(scene))
        {
            // invalid scene enum
            Debug.LogError("No enum found for given scene type: " + scene.ToString());
            return name;
        }

        // The indexer cannot throw KeyNotFoundException here because the ContainsKey check above
        // returned early for missing keys.
        return enumToSceneNameMap[scene];
    }

    /// <summary>
    /// Resolves a status to a sprite in two steps: the map gives a filename, then LoadStatusSprite
    /// loads it from Resources. Two distinct null results are possible: an unmapped status returns
    /// null after a plain Debug.Log, and a mapped status whose asset is missing returns whatever
    /// Resources.Load gives back, which is null.
    /// </summary>
    public static Sprite GetStatusSprite(InputStatus status)
    {
        Sprite image = null;

        if (!enumToStatusSpriteMap.ContainsKey(status))
        {
            // invalid status enum
            Debug.Log("Status doesn't exist in status-sprite map.");
            return image;
        }

        return LoadStatusSprite(enumToStatusSpriteMap[status]);

    }

    /// <summary>
    /// The path is relative to a Resources folder in the project, e.g. InputStatus.Error loads
    /// "StatusImages/Error"; each call goes through Resources.Load again, and nothing here caches
    /// the result.
    /// </summary>
    private static Sprite LoadStatusSprite(string filename)
    {
        return Resources.Load<Sprite>("StatusImages/" + filename);
    }



    // GET CARD FILENAME ////////////////////////////////////////////////////
    // Easier to call this function for filenames rather than using the enumToFilenameMap.
    // NOTE: If filename isn't found, will return "null"
    public static string GetCardFilename(CardName card)
    {
        // Forward lookup into the filename map; filenames use underscores and keep punctuation
        // that enum names cannot, e.g. CardName.DenialOfService maps to "Denial_Of_Service_(DoS)"
        // and CardName.ILoveYouVirus to "_I_Love_You__Virus". Both RogueEmployee and
        // RogueEmployeeAlternate map to "Rogue_Employee", so the two share one sprite file.
        if (!enumToFilenameMap.ContainsKey(card))
        {
            Debug.LogWarning("No enum for the card name: " + card);
            // The sentinel is the four-letter text "null", not a null reference, so a caller
            // comparing the result with == null will not detect a missing entry.
            return "null";
        }

        return enumToFilenameMap[card];
    }

    // GET CARD DISPLAY NAME ////////////////////////////////////////////////////
    // Easier to call this function for special display names rather than using the enumToDisplayNameMap.
    // NOTE: If display name isn't found, will return "null"
    public static string GetCardDisplayName(CardName card)
    {
        // Forward lookup into the display-name map, which holds human-readable text with spaces
        // and symbols, e.g. CardName.OSUpdate reads "OS Update/Patch" and CardName.ILoveYouVirus
        // includes literal double quotes. The two card maps are separate and each method checks
        // only its own dictionary, so a card added to one but not the other resolves in one
        // direction and gets the "null" text in the other.
        if (!enumToDisplayNameMap.ContainsKey(card))
        {
            Debug.LogWarning("No display name listed for the card name: " + card);
            return "null";
        }

        return enumToDisplayNameMap[card];
    }

    // GET CARD ENUM FROM DISPLAY NAME /////////////////////////////////////////////////
    // This function will attempt to return the card enum given a card's 
    // display name.
    public static CardName GetCardEnumFromDisplayName(string cardName)
    {
        // Starts at CardName.NULL so that the early return after a failed ContainsValue check
        // reports no match.
        CardName card = CardName.NULL;
        if (!enumToDisplayNameMap.ContainsValue(cardName))
        {
            // no enum was found with name cardName
            Debug.LogError("No enum found for given card name: " + cardName);
            return card;
        }
        // Scans keys in the dictionary's enumeration order and stops at the first whose display
        // name matches exactly. "Rogue Employee" belongs to both RogueEmployee and
        // RogueEmployeeAlternate, so for that name the result is whichever of the two the
        // dictionary enumerates first, never both.
        foreach (CardName newCard in enumToDisplayNameMap.Keys)
        {
            if (enumToDisplayNameMap[newCard].Equals(cardName))
            {
                card = newCard;
                break;
            }
        }
        return card;
    }

    // GET CARD ENUM FROM FILENAME /////////////////////////////////////////////////
    // This function will attempt to return the card enum given a card's filename.
    public static CardName GetCardEnum(string cardName)
    {
        // check to see if the name exists in the filename map
        if (!enumToFilenameMap.ContainsValue(cardName))
        {
            // no enum was found with name cardName
            Debug.LogWarning("No enum for the card name: " + cardName);
            return CardName.NULL;
        }
        // mapping exists; iterate through the enum names and look for a match
        foreach (CardName card in System.Enum.GetValues(typeof(CardName)))
        {
            // Walks the CardName values in Enum.GetValues order, which is sorted by underlying
            // value, and indexes the filename map for each until one matches; string == compares
            // contents ordinally, like Equals above. For "Rogue_Employee" the result is whichever
            // of RogueEmployee and RogueEmployeeAlternate has the lower value.
            if (enumToFilenameMap[card] == cardName)
            {
                return card;
            }
        }
        // Reached only if no enumerated value's filename matched, even though the ContainsValue
        // guard above made a match expected.
        return CardName.NULL;
    }

    // GET SORT TYPE AS STRING //
    public static string GetSortTypeAsString(SortType type)
    {
        // There is no ContainsKey guard, so a SortType missing from sortStringMap throws
        // KeyNotFoundException instead of returning a sentinel.
        return sortStringMap[type];
    }
    #endregion
}
