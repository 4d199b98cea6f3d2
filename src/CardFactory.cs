/*
 * Holds the game's card catalogue as static tables keyed by CardName and turns entries from it
 * into card objects in the scene. The tables give each card's stats, its targeting limits, the
 * attacks it can counter, how many copies the starting deck holds and a power ranking that sets
 * its gold cost. Static getters read these tables and handle names that are missing from a table:
 * each getter returns null, a placeholder or a sentinel cost. The one MonoBehaviour instance
 * registers itself in Awake, and its CreateCard clones the prefab and fills the clone's Card
 * component from the stats table. All tables are public or private static fields with no locking,
 * so every caller shares and can change the same data.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Instantiates a new game object card with all of it's stats filled out in a templatized way
/// </summary>
public class CardFactory : MonoBehaviour
{
    /// <summary>
    /// Singleton reference, set in Awake. It stays null until an enabled CardFactory in the scene
    /// has run Awake, so any code that reaches CreateCard through it must run after that point. The
    /// static getters below never touch it and work without any instance at all.
    /// </summary>
    public static CardFactory Instance;
    /// <summary>
    /// Prefab cloned once for every card that CreateCard builds. It is set on the component in the
    /// inspector. It needs a Card component, because CreateCard reads the clone's Card without
    /// checking for null and then initializes it.
    /// </summary>
    public GameObject cardPrefab;
    /// <summary>
    /// Folder path inside a Resources folder where card sprites live. LoadSprite joins it directly
    /// to a file name with no separator of its own, so the trailing slash is what divides the
    /// folder from the file. Changing the folder name means changing this string and moving the
    /// assets to match.
    /// </summary>
    private static string CardImageResourceDirectory = "CardImages/";
    // These cards have no special properties, and can be played by selecting them from the hand, choosing the card type,
    // and then choosing where to play it
    public static HashSet<CardName> cardsAvailableForPlay = new HashSet<CardName>
        {
            CardName.AdvancedPersistentDoS,
            CardName.AdvancedPersistentThreat,
            CardName.AdvancedThreatMonitoring,
            CardName.All_In_OneComputer,
            CardName.AntiMalwareNotUpdated,
            CardName.AntiMalware__Virus,
            CardName.AttendSecurityConference,
            CardName.BackupFailure,
            CardName.BackupPowerGenerator,
            CardName.BudgetIncreased,
            CardName.CISO,
            CardName.CyberPatriot,
            CardName.CyberThreatAnalysis,
            CardName.DataBackup,
            CardName.DataDestruction,
            CardName.DataDisposalPolicy,
            CardName.DataExfiltration,
            CardName.DatabaseServer,
            CardName.DedicatedServer,
            CardName.DefenseInDepth,
            CardName.DenialOfService,
            CardName.DesktopComputer,
            CardName.DigitalMediaArchive,
            CardName.DumpsterDive,
            CardName.Encryption,
            CardName.EnhancedThreatProtection,
            CardName.ExtremeOverheating,
            CardName.FailedCertification,
            CardName.FinancialData,
            CardName.FirewallNotUpdated,
            CardName.ForgotToPatchOS,
            CardName.FootPrinting,
            CardName.Hacktivist,
            CardName.HardwareFailure,
            CardName.Honeypot,
            CardName.Host_BasedFirewall,
            CardName.ILoveYouVirus,
            CardName.InformationSharing,
            CardName.IntelligenceDrivenDefense,
            CardName.ISPConnection,
            CardName.ITSecurityConsultant,
            CardName.ITSecurityEngineer,
            CardName.Keylogger,
            CardName.LaptopComputer,
            CardName.OSUpdate,
            CardName.PasswordCracked,
            CardName.PenetrationTester,
            CardName.Phishing,
            CardName.PhishingTraining,
            CardName.PingFlood,
            CardName.PingofDeath,
            CardName.PolymorphicMalware,
            CardName.PoorEncryptionKey,
            CardName.PowerOutage,
            CardName.PrivacyViolation,
            CardName.Ransomware,
            CardName.RecruitmentDrive,
            CardName.RedundantSystem,
            CardName.RogueEmployee,
            CardName.ScholarshipForService,
            CardName.ScientificResearch,
            CardName.SecurityManager,
            CardName.SecuritySystemsAdmin,
            CardName.SecurityTraining,
            CardName.SpearPhishing,
            CardName.SpoofedScan,
            CardName.Spyware,
            CardName.ThreatAnalysis,
            CardName.TrojanHorseMalware,
            CardName.UnscheduledMaintenance,
            CardName.WirelessRouter,
            CardName.WirelessSniffing,
            CardName.ZeroDayExploit
        };
    // A list of all game cards and their properties
    private static Dictionary<CardName, CardData> cardData = new Dictionary<CardName, CardData>
    {
        // name : CardData(score, lifeTime, cardType, cardSubtype, requiresChoice, playableZoneType, isDelayedEffect, isTriggeredon targetCard, isOptionalEffect)
        { CardName.AdvancedPersistentDoS, new CardData(baseScoreValue : -2, baseLifeTime : 0, cardType: CardType.Attack, cardSubtype: CardSubtype.Denial, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.AdvancedPersistentThreat, new CardData(baseScoreValue : -4, baseLifeTime : 1, cardType: CardType.Attack, cardSubtype : CardSubtype.Hack, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.AdvancedThreatMonitoring, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype: CardSubtype.Service, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : true, isOptionalEffect : false) },
        { CardName.All_In_OneComputer, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.System, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.AntiMalwareNotUpdated, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.AntiMalware__Virus, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Software, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.AttendSecurityConference, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.BackupFailure, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType: CardType.Event, cardSubtype: CardSubtype.NULL, requiresChoice: true, playableZoneType: ZoneType.Attack, isDelayedEffect: false, isTriggeredOnTargetCard: false, isOptionalEffect: false)},
        { CardName.BackupPowerGenerator, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.BudgetCuts, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.BudgetIncreased, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.Upgrade, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.CERT, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.CISO, new CardData(baseScoreValue : 0, baseLifeTime : 2, cardType : CardType.Asset, cardSubtype : CardSubtype.Personnel, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.CyberPatriot, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.CyberThreatAnalysis, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DataBackup, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DataDestruction, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.DataBreach, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DataDisposalPolicy, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Policy, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DataExfiltration, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Attack, cardSubtype : CardSubtype.DataBreach, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DatabaseServer, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.Server, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DedicatedServer, new CardData(baseScoreValue : 2, baseLifeTime : 0, cardType: CardType.Asset, cardSubtype: CardSubtype.Server, requiresChoice: true, playableZoneType: ZoneType.Asset, isDelayedEffect: false, isTriggeredOnTargetCard: false, isOptionalEffect: false)},
        { CardName.DefenseInDepth, new CardData(baseScoreValue: 0, baseLifeTime: 1, cardType: CardType.Defense, cardSubtype: CardSubtype.Policy, requiresChoice: false, playableZoneType: ZoneType.Defense, isDelayedEffect: false, isTriggeredOnTargetCard: false, isOptionalEffect: false)},
        { CardName.DenialOfService, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Attack, cardSubtype : CardSubtype.Denial, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DesktopComputer, new CardData(baseScoreValue: 1, baseLifeTime : 0, cardType: CardType.Asset, cardSubtype : CardSubtype.System, requiresChoice: false, playableZoneType: ZoneType.Asset, isDelayedEffect: false, isTriggeredOnTargetCard : false, isOptionalEffect: false) },
        { CardName.DigitalMediaArchive, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.Data, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.DumpsterDive, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Attack, cardSubtype : CardSubtype.DataBreach, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Encryption, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Encryption, requiresChoice : true, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.EnhancedThreatProtection, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Service, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ExtremeOverheating, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.FailedCertification, new CardData(baseScoreValue: 0, baseLifeTime : 1, cardType: CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice: true, playableZoneType: ZoneType.Attack, isDelayedEffect: false, isTriggeredOnTargetCard: false, isOptionalEffect: false) },
        { CardName.FinancialData, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.Data, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Firewall, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Hardware, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.FirewallNotUpdated, new CardData(baseScoreValue : -2, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.FootPrinting, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Attack, cardSubtype : CardSubtype.InformationGathering, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : true, isOptionalEffect : false) },
        { CardName.ForgotToPatchOS, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Hacktivist, new CardData(baseScoreValue : -2, baseLifeTime : 2, cardType : CardType.Attack, cardSubtype : CardSubtype.Personnel, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.HardwareFailure, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Honeypot, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Host_BasedFirewall, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Software, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.InformationSecurityAnalyst, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.Personnel, requiresChoice : true, playableZoneType : ZoneType.Asset, isDelayedEffect: true, isTriggeredOnTargetCard: false, isOptionalEffect: false) },
        { CardName.ILoveYouVirus, new CardData(baseScoreValue : -1, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Malware, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.InformationSharing, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Policy, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.IntelligenceDrivenDefense, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Policy, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : true, isOptionalEffect : false) },
        { CardName.ISAOMembership, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ISPConnection, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.ISP, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ITSecurityConsultant, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Asset, cardSubtype : CardSubtype.Personnel, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ITSecurityEngineer, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Asset, cardSubtype : CardSubtype.Personnel, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Keylogger, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Malware, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.LaptopComputer, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.WirelessSystem, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.MaliciousApp, new CardData(baseScoreValue : -1, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Mobile, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.MobileDeviceManagement, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Software, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : true) },
        { CardName.OSUpdate, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.SoftwareUpdate, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PasswordCracked, new CardData(baseScoreValue : -1, baseLifeTime : 2, cardType : CardType.Attack, cardSubtype : CardSubtype.Hack, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PenetrationTester, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Defense, cardSubtype : CardSubtype.Personnel, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Phishing, new CardData(baseScoreValue : -2, baseLifeTime : 2, cardType : CardType.Attack, cardSubtype : CardSubtype.Phishing, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PhishingTraining, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PingFlood, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Denial, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : true, isTriggeredOnTargetCard : false, isOptionalEffect : true) },
        { CardName.PingofDeath, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Denial, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : true, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PolymorphicMalware, new CardData(baseScoreValue: -2, baseLifeTime: 1, cardType: CardType.Attack, cardSubtype: CardSubtype.Malware, requiresChoice: false, playableZoneType: ZoneType.Attack, isDelayedEffect: false, isTriggeredOnTargetCard: false, isOptionalEffect: false)},
        { CardName.PoorEncryptionKey, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PowerOutage, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.PrivacyViolation, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect: false) },
        { CardName.Ransomware, new CardData(baseScoreValue : 0, baseLifeTime : 3, cardType : CardType.Attack, cardSubtype : CardSubtype.Malware, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.RedundantSystem, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.RecruitmentDrive, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.RogueEmployee, new CardData(baseScoreValue : -2, baseLifeTime : 1, cardType : CardType.Attack, cardSubtype : CardSubtype.Personnel, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ScholarshipForService, new CardData(baseScoreValue : 2, baseLifeTime : 2, cardType : CardType.Asset, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ScientificResearch, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.Data, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.SecurityManager, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.Personnel, requiresChoice : true, playableZoneType: ZoneType.Asset, isDelayedEffect : true, isTriggeredOnTargetCard : false, isOptionalEffect : true) },
        { CardName.SecuritySystemsAdmin, new CardData(baseScoreValue : 0, baseLifeTime : 2, cardType : CardType.Defense, cardSubtype : CardSubtype.Personnel, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.SecurityTraining, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Smartphone, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.System, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Smishing, new CardData(baseScoreValue : -2, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Phishing, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.SpearPhishing, new CardData(baseScoreValue : -2, baseLifeTime : 3, cardType : CardType.Attack, cardSubtype : CardSubtype.Phishing, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.SpoofedScan, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.InformationGathering, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : true, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Spoofing__Hacking, new CardData(baseScoreValue : -2, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Hack, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Spyware, new CardData(baseScoreValue : -1, baseLifeTime : 2, cardType : CardType.Attack, cardSubtype : CardSubtype.Malware, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.StrategicPlanning, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Tablet, new CardData(baseScoreValue : 1, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.System, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ThreatAnalysis, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.Two_FactorAuthentication, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Defense, cardSubtype : CardSubtype.Policy, requiresChoice : false, playableZoneType: ZoneType.Defense, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.TrojanHorseMalware, new CardData(baseScoreValue : -1, baseLifeTime : 0, cardType : CardType.Attack, cardSubtype : CardSubtype.Malware, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.UnscheduledMaintenance, new CardData(baseScoreValue : 0, baseLifeTime : 1, cardType : CardType.Event, cardSubtype : CardSubtype.NULL, requiresChoice : true, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.WirelessRouter, new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Asset, cardSubtype : CardSubtype.WirelessNetwork, requiresChoice : false, playableZoneType: ZoneType.Asset, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.WirelessSniffing, new CardData(baseScoreValue : -2, baseLifeTime : 2, cardType : CardType.Attack, cardSubtype : CardSubtype.InformationGathering, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
        { CardName.ZeroDayExploit, new CardData(baseScoreValue : -5, baseLifeTime : 1, cardType : CardType.Attack, cardSubtype : CardSubtype.Hack, requiresChoice : false, playableZoneType: ZoneType.Attack, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false) },
    };

    /// <summary>
    /// Contains the target restrictions for all cards which require a choice.
    /// If a card has more than one restriction, they can be chained together using the CardName list
    /// </summary>
    private static Dictionary<CardName, TargetRestriction> targetRestrictions = new Dictionary<CardName, TargetRestriction>
    {
        { CardName.AdvancedThreatMonitoring, new TargetRestriction(targetsSelf: false, targetZoneType:ZoneType.Hand) },
        { CardName.BackupFailure, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, linkedCardNames: new List<CardName>{ CardName.DataBackup}) },
        { CardName.BudgetCuts, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes:new List<CardType>{ CardType.Asset}) },
        { CardName.CERT, new TargetRestriction(targetsSelf: false, targetZoneType:ZoneType.Discard, approvedCardTypes: new List<CardType>{ CardType.Defense }) },
        { CardName.BudgetIncreased, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype>{CardSubtype.System, CardSubtype.WirelessSystem}) },
        { CardName.CyberThreatAnalysis, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Attack) },
        { CardName.DataBackup, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.DataDestruction, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.DataExfiltration, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.DedicatedServer, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, linkedCardNames: new List<CardName>{ CardName.DesktopComputer}) },
        { CardName.DenialOfService, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.WirelessSystem }) },
        { CardName.DigitalMediaArchive, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.Encryption, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.WirelessNetwork }) },
        { CardName.ExtremeOverheating, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.WirelessSystem, CardSubtype.Server }) },
        { CardName.FailedCertification, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Attack, approvedSubtypes: new List<CardSubtype> { CardSubtype.Personnel }) },
        { CardName.FinancialData, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.FirewallNotUpdated, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Defense, linkedCardNames: new List<CardName>{CardName.Firewall, CardName.Host_BasedFirewall }) },
        { CardName.FootPrinting, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Attack) },
        { CardName.ForgotToPatchOS, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Hand) },
        { CardName.HardwareFailure, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.WirelessSystem }) },
        { CardName.Honeypot, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.MaliciousApp, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.Mobile, CardSubtype.WirelessSystem  }) },
        { CardName.MobileDeviceManagement, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.WirelessSystem, CardSubtype.Mobile }) },
        { CardName.InformationSecurityAnalyst, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Defense) },
        { CardName.PenetrationTester, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Deck, approvedCardTypes: new List<CardType>{CardType.Defense}) },
        { CardName.PhishingTraining, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Attack, linkedCardNames: new List<CardName>{ CardName.Phishing,  CardName.SpearPhishing }) },
        { CardName.PingFlood, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedSubtypes: new List<CardSubtype>{CardSubtype.System, CardSubtype.WirelessSystem, CardSubtype.Server}) },
        { CardName.PingofDeath, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.WirelessSystem }) },
        { CardName.PoorEncryptionKey, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Defense, linkedCardNames: new List<CardName>{ CardName.Encryption }) },
        { CardName.PrivacyViolation, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Data }) },
        { CardName.Ransomware, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.System, CardSubtype.WirelessSystem }) },
        { CardName.RecruitmentDrive, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Hand) },
        { CardName.RogueEmployee, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Any, approvedCardTypes: new List<CardType> { CardType.Asset, CardType.Defense }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Personnel }) },
        { CardName.RogueEmployeeAlternate, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Defense, approvedCardTypes: new List<CardType>{CardType.Defense}) },
        { CardName.ScientificResearch, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype> { CardSubtype.Server }) },
        { CardName.SecurityManager, new TargetRestriction(targetsSelf: true, targetZoneType: ZoneType.Hand) },
        { CardName.SecurityTraining, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Attack, linkedCardNames: new List<CardName>{ CardName.Phishing, CardName.PasswordCracked }) },
        { CardName.Smishing, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedSubtypes: new List<CardSubtype>{CardSubtype.WirelessSystem, CardSubtype.Mobile}) },
        { CardName.SpoofedScan, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Hand) },
        { CardName.Two_FactorAuthentication, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Attack, linkedCardNames: new List<CardName>{ CardName.PasswordCracked, CardName.Spoofing__Hacking }) },
        { CardName.UnscheduledMaintenance, new TargetRestriction(targetsSelf: false, targetZoneType: ZoneType.Asset, approvedCardTypes: new List<CardType> { CardType.Asset }, approvedSubtypes: new List<CardSubtype>{CardSubtype.Server}) },
    };

    /// <summary>
    /// Maps a defensive card to the attacks it lists, either by exact card name or by whole
    /// subtype; each of the six entries fills one list and passes null for the other. For example,
    /// Firewall names only Spoofing__Hacking. AntiMalware__Virus names the Malware subtype, which
    /// in the stats table covers ILoveYouVirus, Keylogger, PolymorphicMalware, Ransomware, Spyware
    /// and TrojanHorseMalware, so a new Malware card is covered with no edit here. Cards with no
    /// entry get null from GetDefensiveCounter.
    /// </summary>
    private static Dictionary<CardName, DefensiveCounter> defensiveCounter = new Dictionary<CardName, DefensiveCounter>
    {
        {CardName.AntiMalware__Virus, new DefensiveCounter(linkedCardNames: null, approvedCardSubtypes: new List<CardSubtype>{  CardSubtype.Malware}) },
        {CardName.Encryption, new DefensiveCounter(linkedCardNames: new List<CardName>{ CardName.WirelessSniffing }, approvedCardSubtypes: null) },
        {CardName.Firewall, new DefensiveCounter(linkedCardNames: new List<CardName>{ CardName.Spoofing__Hacking }, approvedCardSubtypes: null) },
        {CardName.EnhancedThreatProtection, new DefensiveCounter(linkedCardNames: null, approvedCardSubtypes: new List<CardSubtype>{ CardSubtype.Phishing, CardSubtype.InformationGathering})},
        {CardName.Host_BasedFirewall, new DefensiveCounter(linkedCardNames: null, approvedCardSubtypes: new List<CardSubtype>{ CardSubtype.Denial})},
        {CardName.SecuritySystemsAdmin, new DefensiveCounter(linkedCardNames: null, approvedCardSubtypes: new List<CardSubtype>{ CardSubtype.Hack, CardSubtype.DataBreach, CardSubtype.Phishing}) },
    };

    /// <summary>
    /// The cards the player starts with in the game
    /// </summary>
    public static Dictionary<CardName, int> baseDeck = new Dictionary<CardName, int>
    {
        // name : quantity
        { CardName.AdvancedPersistentDoS, 3},
        { CardName.AntiMalwareNotUpdated, 2 },
        { CardName.AntiMalware__Virus, 4},
        { CardName.BudgetIncreased, 2},
        { CardName.DenialOfService, 2},
        { CardName.DesktopComputer, 3},
        { CardName.Encryption, 2},
        { CardName.Host_BasedFirewall, 3},
        { CardName.FirewallNotUpdated, 2},
        { CardName.ForgotToPatchOS, 2},
        { CardName.HardwareFailure, 2},
        { CardName.ILoveYouVirus, 2},
        { CardName.ISPConnection, 4},
        { CardName.LaptopComputer, 3},
        { CardName.OSUpdate, 3},
        { CardName.PasswordCracked, 2},
        { CardName.Phishing, 2},
        { CardName.PoorEncryptionKey, 1},
        { CardName.PowerOutage, 2},
        { CardName.SecurityTraining, 1},
        { CardName.TrojanHorseMalware, 2},
        { CardName.WirelessRouter, 2},
        { CardName.WirelessSniffing, 2},
    };

    /// <summary>
    /// Assigns the same Dictionary object as baseDeck, not a copy of it. Adding, removing or
    /// changing a count through either field shows up in both, so shop stock and the starting deck
    /// cannot be edited apart unless one is rebuilt as a new dictionary. Static fields initialize
    /// in the order they appear in the file, so baseDeck must stay declared above this line;
    /// otherwise this field would be set to null. With the table as written, that is 23 card names
    /// and 53 copies in total.
    /// </summary>
    public static Dictionary<CardName, int> initialShopAvailability = baseDeck;

    /// <summary>
    /// How much each times the card ranking is worth in gold that cost.
    /// Allows for more granularity in the card tiers
    /// </summary>
    public static int cardCostMultiplier = 100;

    /// <summary>
    /// Ranking of all of the cards power level and thus the base cost of the card.
    /// </summary>
    public static Dictionary<CardName, int> cardRanking = new Dictionary<CardName, int>
    {
        { CardName.AdvancedPersistentThreat, 4},
        { CardName.AdvancedPersistentDoS, 8},
        { CardName.AdvancedThreatMonitoring, 5},
        { CardName.All_In_OneComputer, 5},
        { CardName.AntiMalwareNotUpdated, 6},
        { CardName.AntiMalware__Virus, 9},
        { CardName.AttendSecurityConference, 7},
        { CardName.BackupFailure, 3},
        { CardName.BackupPowerGenerator, 6},
        { CardName.BudgetCuts, 6},
        { CardName.BudgetIncreased, 6},
        { CardName.CERT, 5},
        { CardName.CISO, 5},
        { CardName.CyberPatriot, 6},
        { CardName.CyberThreatAnalysis, 5},
        { CardName.DataBackup, 4},
        { CardName.DataDestruction, 5},
        { CardName.DataDisposalPolicy, 3},
        { CardName.DataExfiltration, 7},
        { CardName.DatabaseServer, 6},
        { CardName.DedicatedServer, 6},
        { CardName.DefenseInDepth, 5},
        { CardName.DenialOfService, 3},
        { CardName.DesktopComputer, 6},
        { CardName.DigitalMediaArchive, 5},
        { CardName.DumpsterDive, 5},
        { CardName.Encryption, 3},
        { CardName.EnhancedThreatProtection, 5},
        { CardName.ExtremeOverheating, 7},
        { CardName.FailedCertification, 5},
        { CardName.FinancialData, 5},
        { CardName.Firewall, 5},
        { CardName.FirewallNotUpdated, 5},
        { CardName.FootPrinting, 5},
        { CardName.ForgotToPatchOS, 5},
        { CardName.Hacktivist, 5},
        { CardName.HardwareFailure, 5},
        { CardName.Host_BasedFirewall, 5},
        { CardName.Honeypot, 6},
        { CardName.ILoveYouVirus, 4},
        { CardName.InformationSecurityAnalyst, 5},
        { CardName.InformationSharing, 6},
        { CardName.IntelligenceDrivenDefense, 5},
        { CardName.ISAOMembership, 7},
        { CardName.ISPConnection, 7},
        { CardName.ITSecurityConsultant, 5},
        { CardName.ITSecurityEngineer, 5},
        { CardName.Keylogger, 7},
        { CardName.LaptopComputer, 5},
        { CardName.MaliciousApp, 5},
        { CardName.MobileDeviceManagement, 5},
        { CardName.OSUpdate, 4},
        { CardName.PasswordCracked, 3},
        { CardName.PenetrationTester, 5},
        { CardName.Phishing, 4},
        { CardName.PhishingTraining, 4},
        { CardName.PingFlood, 5},
        { CardName.PingofDeath, 5},
        { CardName.PolymorphicMalware, 4},
        { CardName.PoorEncryptionKey, 3},
        { CardName.PowerOutage, 10},
        { CardName.PrivacyViolation, 4},
        { CardName.Ransomware, 4},
        { CardName.RecruitmentDrive, 5},
        { CardName.RedundantSystem, 9},
        { CardName.RogueEmployee, 5},
        { CardName.ScholarshipForService, 5},
        { CardName.ScientificResearch, 5},
        { CardName.SecurityManager, 5},
        { CardName.SecuritySystemsAdmin, 5},
        { CardName.SecurityTraining, 4},
        { CardName.Smartphone, 5},
        { CardName.Smishing, 5},
        { CardName.SpearPhishing, 6},
        { CardName.SpoofedScan, 5},
        { CardName.Spoofing__Hacking, 8},
        { CardName.Spyware, 3},
        { CardName.StrategicPlanning, 4},
        { CardName.Tablet, 5},
        { CardName.ThreatAnalysis, 6},
        { CardName.Two_FactorAuthentication, 5},
        { CardName.TrojanHorseMalware, 4},
        { CardName.UnscheduledMaintenance, 4},
        { CardName.WirelessRouter, 4},
        { CardName.WirelessSniffing, 3},
        { CardName.ZeroDayExploit, 5},
    };

    // Returns the cost of a card using the card name.
    public static int GetCardCost(CardName name)
    {
        // Cards with no ranking have no price. Examples include names that exist only for target
        // lookups, such as RogueEmployeeAlternate, which appears in targetRestrictions but in
        // neither cardRanking nor the stats table.
        if(!cardRanking.ContainsKey(name))
        {
            // Logs a warning on each such call instead of throwing, so a missing ranking shows up
            // in the console while play goes on.
            Debug.LogWarning("No cost was found for the card: " + name);
            // int.MaxValue works as an "unaffordable" sentinel: any gold amount stored in an int
            // below that value fails a check such as gold >= cost. Callers that add costs together
            // could overflow, because int arithmetic is unchecked by default in C#.
            return int.MaxValue;
        }

        // The cost is the ranking times the multiplier, worked out on every call and never cached,
        // so changing cardCostMultiplier at runtime reprices every card at once. Example:
        // PowerOutage is ranked 10, giving 10 * 100 = 1000 gold, and WirelessSniffing is ranked 3,
        // giving 300. The shown rankings run from 3 to 10, so the default costs run from 300 to
        // 1000.
        return cardRanking[name] * cardCostMultiplier;
    }

    /// <summary>
    /// Returns the defensive counter for the given card or null if there isn't one
    /// </summary>
    public static DefensiveCounter GetDefensiveCounter(CardName cardName)
    {
        // Returns null both for cards that have no counter and for cards missing from the table,
        // so callers must check for null before they read the lists. For example, DesktopComputer
        // has no entry and gets null.
        if (!defensiveCounter.ContainsKey(cardName))
            return null;

        // DefensiveCounter is a reference type, since the method can return null, so this hands
        // back the object stored in the table and not a copy. Changing it changes it for every
        // later lookup.
        return defensiveCounter[cardName];
    }
    /// <summary>
    /// Returns the target restrictions for the given card or null if there isn't one
    /// </summary>
    public static TargetRestriction GetCardSelectionRestriction(CardName cardName, bool alternate = false)
    {
        // The check is on the base name, even when the alternate is requested. A card with no base
        // restriction returns null before any alternate lookup, and an alternate is reached only
        // when its base card also has a restriction. Several keys here, such as
        // AdvancedThreatMonitoring and FootPrinting, have requiresChoice false in the stats table,
        // so a restriction can exist whether or not the card asks for a choice.
        if (!targetRestrictions.ContainsKey(cardName))
            return null;

        // The alternate flag picks a second restriction stored under a separate enum member, so
        // that one card can offer two ways of targeting.
        if (alternate)
        {
            // The alternate name is the base enum name with "Alternate" added. Example:
            // RogueEmployee becomes "RogueEmployeeAlternate", whose entry targets the Defense zone
            // and only Defense cards. Base RogueEmployee targets any zone and only Personnel Asset
            // or Defense cards.
            var alternateName = cardName.ToString() + "Alternate";
            // Enum.Parse is case-sensitive by default and throws ArgumentException when CardName
            // has no member with the built name. So passing alternate as true only works for cards
            // that have such a member; RogueEmployee is the only card in the shown tables that has
            // one.
            cardName = (CardName)Enum.Parse(typeof(CardName), alternateName);
            // The dictionary indexer throws KeyNotFoundException if the enum member exists but has
            // no entry in targetRestrictions. So an alternate needs both the enum member and a
            // table row.
            return targetRestrictions[cardName];
        }
        else
        {
            // Returns the stored object itself, the same object every caller gets for this name.
            return targetRestrictions[cardName];
        }
    }

    /// <summary>
    /// Gets all of the player facing information and effects of the card
    /// </summary>
    public static CardData GetCardData(CardName cardName)
    {
        // Unlike the public CreateCard, this getter never throws for an unknown name. It builds a
        // placeholder instead, so display code such as GetColorAssociationForCard can run for any
        // enum value, including lookup-only names like RogueEmployeeAlternate.
        if (!cardData.ContainsKey(cardName))
        {
            // Warns each time it is called with a missing name, so a loop over many unknown cards
            // will flood the console.
            Debug.LogWarning("No enum for the card name: " + cardName);
            // Each miss builds a new placeholder with zero score and lifetime, CardType.Any, no
            // subtype and the Unassigned zone. Its type matches no case in the colour switch, so
            // such cards show as magenta. Because a new object is built each time, two lookups of
            // the same missing name never return the same object.
            return new CardData(baseScoreValue : 0, baseLifeTime : 0, cardType : CardType.Any, cardSubtype : CardSubtype.NULL, requiresChoice : false, playableZoneType: ZoneType.Unassigned, isDelayedEffect : false, isTriggeredOnTargetCard : false, isOptionalEffect : false);
        }

        // Hits return the single object stored in the stats table for that name.
        return cardData[cardName];
    }

    /// <summary>
    /// Set a reference for the singleton
    /// </summary>
    private void Awake()
    {
        // Assigns without checking for an existing instance, so if a scene holds more than one
        // CardFactory, the one whose Awake runs last becomes Instance. The other instances stay
        // usable only through direct references.
        Instance = this;
    }

    /// <summary>
    /// Returns the associated color for the given card's type
    /// </summary>
    public static Color32 GetColorAssociationForCard(CardName cardName)
    {
        // Goes through GetCardData, not the dictionary, so a name missing from the stats table
        // still gets a colour, through the placeholder's CardType.Any, and does not throw.
        var type = GetCardData(cardName).cardType;
        // Alpha 128 out of 255 makes the tint about half transparent, so the card's art shows
        // through whatever graphic uses this colour.
        var alpha = (byte)128;

        // Only the card's type picks the colour. Subtype, score and zone play no part, so all
        // cards of one type share a tint.
        switch (type)
        {
            // Asset cards.
            case CardType.Asset:
                // Blue tint: the blue channel (225) is well above red and green.
                return new Color32(75, 100, 225, alpha);
            // Attack cards.
            case CardType.Attack:
                // Red tint: red (200) leads green and blue, which are equal at 100.
                return new Color32(200, 100, 100, alpha);
            // Event cards.
            case CardType.Event:
                // Yellow tint: red and green are both high (250) and blue is lower (125).
                return new Color32(250, 250, 125, alpha);
            // Defense cards.
            case CardType.Defense:
                // Green tint: the same channels as Attack with red and green swapped.
                return new Color32(100, 200, 100, alpha);
            // Reached by CardType.Any, which is the placeholder type from GetCardData, and by any
            // other CardType value not listed above.
            default:
                // Color.magenta is a Color and converts implicitly to Color32 with full alpha of
                // 255. So unknown types show as an opaque magenta, not half transparent like the
                // other cases, which makes a missing stats entry easy to see.
                return Color.magenta;
        }
    }

    /// <summary>
    /// Searches the Resources folder for the given sprite
    /// </summary>
    public static Sprite LoadSprite(string spriteName)
    {
        // Resources.Load takes a path relative to a Resources folder with no file extension, and
        // returns null when no Sprite is found there. A bad name therefore gives a null sprite and
        // no exception. The load is repeated on every call, since this method does no caching of
        // its own.
        return Resources.Load<Sprite>(CardImageResourceDirectory + spriteName);
    }

    /// <summary>
    /// Create a card game object used in any zone of play with the given name.
    /// The name must be registered with the cardFactory to function 
    /// </summary>
    public GameObject CreateCard(CardName cardName)
    {
        // Reads the stats table with its indexer, not through GetCardData, so a name missing from
        // cardData, such as RogueEmployeeAlternate, throws KeyNotFoundException here instead of
        // getting the placeholder. This is an instance method because it needs cardPrefab, so
        // callers reach it through Instance once Awake has run.
        return CreateCard(cardName, cardData[cardName]);
    }

    /// <summary>
    /// Creates the card with all of it's relevant information
    /// </summary>
    private GameObject CreateCard(CardName name, CardData data)
    {
        //Create the new card, and get it's card component for referencing
        var newCard = Instantiate(cardPrefab);
        // Names the clone after the enum value, for example "Phishing", so each card can be
        // identified by name in the scene hierarchy.
        newCard.name = name.ToString();
        // The Card component of the clone is then filled in two steps. First, the sprite is set
        // only if the component has an image reference; the file name comes from EnumHelper, and
        // the path from LoadSprite, which may yield null. Second, Initialize receives the stats
        // with the current zone set to Unassigned, kept separate from the zone the card may be
        // played into. So a new card starts in no zone until other code places it.
        var card = newCard.GetComponent<Card>();

        //Load this card's corresponding image
        if(card.image != null)
            card.image.sprite = LoadSprite(EnumHelper.GetCardFilename(name));

        //Set the cards data
        card.Initialize(data.baseScoreValue, data.baseLifeTime, name, data.cardType, data.subtype, data.requiresChoice, ZoneType.Unassigned, data.playableZoneType, data.delayedEffect, data.triggeredEffect, data.optionalEffect);

        //Return it
        return newCard;
    }
}
