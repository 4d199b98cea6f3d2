using UnityEngine;

/// <summary>
/// Values follow declaration order from 0, so inserting a member renumbers those after it.
/// </summary>
public enum CardAttribute
{
	Value, 				//how much value the card has when played
						//(attacks have a negative value)
						//(not used for events)
	InitialLifetime,	//number of turns in play the card has before discarding
	Name, 				//the stored name of the card (identifier)
	CardType,			//Attack, Asset, Defense, or Event
	RequiresChoice,		//indicates whether the card effect requires a choice from the player who played it
	ZoneType
};

public enum CardName
{
	/// <summary>
	/// NULL is 0, the default of an unset CardName field. The other members count upward in listed
	/// order, so a new name inserted mid-list renumbers every name after it.
	/// </summary>
	NULL = 0,
	AdvancedPersistentThreat,
	AdvancedPersistentDoS,
	AdvancedThreatMonitoring,
	All_In_OneComputer,
	AntiMalwareNotUpdated,
	AntiMalware__Virus,
	AttendSecurityConference,
	BackupFailure,
	BackupPowerGenerator,
	BudgetCuts,
	BudgetIncreased,
	CERT,
	CISO,
	CyberPatriot,
	CyberThreatAnalysis,
	DataBackup,
	DataDestruction,
	DataDisposalPolicy,
	DataExfiltration,
	DatabaseServer,
	DedicatedServer,
	DefenseInDepth,
	DenialOfService,
	DesktopComputer,
	DigitalMediaArchive,
	DumpsterDive,
	Encryption,
	EnhancedThreatProtection,
	ExtremeOverheating,
	FailedCertification,
	FinancialData,
	Firewall,
	FirewallNotUpdated,
	FootPrinting,
	ForgotToPatchOS,
	Hacktivist,
	HardwareFailure,
	Honeypot,
	Host_BasedFirewall,
	InformationSecurityAnalyst,
	InformationSecuritySpecialist,
	IntelligenceDrivenDefense,
	ILoveYouVirus,
	InformationSharing,
	ISAOMembership,
	ISPConnection,
	ITSecurityConsultant,
	ITSecurityEngineer,
	Keylogger,
	LaptopComputer,
	MaliciousApp,
	MobileDeviceManagement,
	OSUpdate,
	PasswordCracked,
	PenetrationTester,
	Phishing,
	PhishingTraining,
	PingFlood,
	PingofDeath,
	PolymorphicMalware,
	PoorEncryptionKey,
	PowerOutage,
	PrivacyViolation,
	Ransomware,
	RecruitmentDrive,
	RedundantSystem,
	RogueEmployee,
	RogueEmployeeAlternate,
	ScholarshipForService,
	ScientificResearch,
	SecurityManager,
	SecuritySystemsAdmin,
	SecurityTraining,
	Smartphone,
	Smishing,
	SpearPhishing,
	SpoofedScan,
	Spoofing__Hacking,
	Spyware,
	StrategicPlanning,
	Tablet,
	ThreatAnalysis,
	TrojanHorseMalware,
	Two_FactorAuthentication,
	UnscheduledMaintenance,
	WirelessRouter,
	WirelessSniffing,
	ZeroDayExploit
}

public enum CardSubtype
{
	/// <summary>
	/// NULL comes first, so an unset subtype reads as NULL.
	/// </summary>
	NULL,
	CodeExploit,
	Data,
	DataBreach,
	Denial,
	Encryption,
	Firewall,
	Hack,
	Hardware,
	InformationGathering,
	ISP,
	Malware,
	Mobile,
	Network,
	Personnel,
	Phishing,
	Physical,
	Policy,
	Reconnaissance,
	Server,
	Service,
	SocialEngineering,
	Software,
	SoftwareUpdate,
	System,
	Upgrade,
	WirelessNetwork,
	WirelessSystem
};
