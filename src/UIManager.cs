/*
 * Runs the gameplay UI that other code reaches through the static Instance set in Awake. Callers
 * push score, deck counts, cards played and turn changes here, and most of these are forwarded to
 * TabletopUI. HandleCardClicked decides which flag CardViewerUI gets for a clicked card.
 * InfoChannel turns a played card into one sentence on the center console, naming either the
 * card's owner or that owner's opponent. The end-turn button first activates delayed
 * before-drawing card effects and then starts GameControl's end-turn coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CTD;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Most public update methods below pass straight to this view, which owns the score, deck
    /// count, cards-played, turn indicator and center console displays.
    /// </summary>
    public TabletopUI tabletopUI;
    public EndOfRoundUI endOfRoundUI;
    public CardViewerUI cardViewerUI;
    public Canvas gameplayUICanvas;

    /// <summary>
    /// Shown or hidden by UpdateDeckCount depending on whether the local player's deck still holds
    /// cards; opponentDeckPlaceholder does the same for the other side.
    /// </summary>
    public Image playerDeckPlaceholder;
    public Image opponentDeckPlaceholder;
    public GameObject cardViewer;
    /// <summary>
    /// Message and LogGameAction append to this text and never clear it, so it holds every line
    /// logged while this UI exists.
    /// </summary>
    public TextMeshProUGUI MessageLog;
    public TextMeshProUGUI Player1DeckSize;
    public TextMeshProUGUI Player2DeckSize;
    /// <summary>
    /// Needs a TextMeshProUGUI child and an Animator with a PlayerTurn state, because
    /// UpdatePlayerTurnDisplay reads both without checks.
    /// </summary>
    public GameObject playerTurnPopup;
    public Button endTurnButton;
    
    public GameObject gameOver;
    /// <summary>
    /// Awake assigns this without checking for an existing value, so when two UIManagers wake, the
    /// later one becomes the shared instance.
    /// </summary>
    public static UIManager Instance;

    public Button quitGameButton;

    void Awake()
    {
        Instance = this;
        // Both listeners run on one click in the order they were added, so before-drawing delayed
        // effects are activated before the end-turn coroutine is started.
        endTurnButton.onClick.AddListener(() => CardTriggers.instance.ActivateDelayed(DelayLocation.beforeDrawing));
        // The coroutine runs on this UIManager, so Unity stops it if this object is destroyed or
        // deactivated before EndTurn finishes.
        endTurnButton.onClick.AddListener(() => StartCoroutine(GameControl.Instance.EndTurn()));
    }

    public void Initialize()
    {
        // Sets up nothing on this component itself; only the tabletop view is initialized.
        tabletopUI.Initialize();
    }

    public void UpdateScore(int player1Score, int player2Score)
    {
        // The caller computes both scores; nothing is tallied here.
        tabletopUI.scoreUI.UpdateScore(player1Score, player2Score);
    }

    /// <summary>
    /// Refreshes the tabletop count, then shows a deck placeholder only while the player still has
    /// cards. playerOwner drives the local image, and any other player drives the opponent image.
    /// </summary>
    public void UpdateDeckCount(Player player)
    {
        tabletopUI.UpdateDeckCount(player);
        // Example: the enemy draws its last card, deck.Count is 0, and opponentDeckPlaceholder is
        // hidden; it is shown again once a later call sees cards in that deck.
        if (player.deck.Count <= 0)
        {
            if (player == GameControl.Instance.playerOwner)
            {
                playerDeckPlaceholder.enabled = false;
            }
            else
                opponentDeckPlaceholder.enabled = false;
        }
        else
        {
            if (player == GameControl.Instance.playerOwner)
            {
                playerDeckPlaceholder.enabled = true;
            }
            else
                opponentDeckPlaceholder.enabled = true;
        }
    }

    public void HandleAttachedCardClicked(GameObject copiedObject, GameObject attachedCardObject)
    {
    }

    /// <summary>
    /// Chooses the flag passed to CardViewerUI.ViewCard from who owns the clicked card and which
    /// zone it is in; the viewer decides what that flag changes.
    /// </summary>
    public void HandleCardClicked(GameObject cardObject)
    {
        // The clicked object must carry a Card component, because card is used below without a
        // null check.
        Card card = cardObject.GetComponent<Card>();

        //This means that if the player clicks on a card that is not the owners card or 
        //an opponents card that is not in the hand it will remove the buttons
        bool isPlayerOwnedCard = card.owner == GameControl.Instance.playerOwner;
        // Here an enemy card in any zone other than Hand counts the same as one of the player's
        // own cards.
        bool isEnemyOwnedCardNotInHand = card.owner == GameControl.Instance.enemyOwner && card.currentZone != ZoneType.Hand;
        // A Keylogger in the local player's play overrides the ownership checks, so every clicked
        // card takes the false branch, including cards in the opponent's hand.
        bool playerHasKeylogger = GameControl.Instance.playerOwner.HasCardInPlay(CardName.Keylogger);
        
        // Example: an enemy card in Hand with no Keylogger in play fails all three tests and gets
        // true; the same card in any other zone gets false.
        if (isPlayerOwnedCard || isEnemyOwnedCardNotInHand || playerHasKeylogger)
        {
            cardViewerUI.ViewCard(card, false);
        }
        else
        {
            cardViewerUI.ViewCard(card, true);
        }
    }

    /// <summary>
    /// Forwards the number the caller supplies; no running count is kept here.
    /// </summary>
    public void UpdateCardsPlayed(int number)
    {
        tabletopUI.UpdateNumberOfCardsPlayed(number);
    }

    public void Message(string message)
    {
        // Each call adds the text and a line break, so successive messages stack one per line.
        MessageLog.text += message;
        MessageLog.text += "\n";
    }

    public void LogGameAction(string message)
    {
        // Writes to the same log as Message with no extra formatting or filtering.
        Message(message);
    }

    public void UpdatePlayerTurnDisplay(Player player)
    {
        // Produces the player's colored name followed by "'s turn"; the color markup comes from
        // GameControl.GetPlayerColorizedString with the "'s " suffix.
        string playerColorizedTurnString = GameControl.Instance.GetPlayerColorizedString(player, "'s ") + "turn";
        // Turn indicators update before the early return, so games where both sides are simulated
        // still show whose turn it is.
        tabletopUI.UpdateTurnIndicators(player);

        //Don't need to animate this stuff if both players are simmed
        if (GameControl.Instance.playerOwner.isSimulated && GameControl.Instance.enemyOwner.isSimulated)
        {
            return;
        }

        // Only the first TextMeshProUGUI found under the popup receives the turn text.
        playerTurnPopup.GetComponentInChildren<TextMeshProUGUI>().text = playerColorizedTurnString;
        // The popup's Animator is sent straight to its PlayerTurn state by name.
        playerTurnPopup.GetComponent<Animator>().Play("PlayerTurn");
    }

    /// <summary>
    /// Chooses one sentence for the played card and shows it on the center console. The sentence's
    /// subject is the owner or the owner's opponent, depending on whom the card's text says it acts
    /// on.
    /// </summary>
    public void InfoChannel(Card card)
    {
        // Every case and the default assign message, so this empty start value never reaches the
        // console.
        string message = "";
        Player playerSelf = card.owner;
        // The opponent is enemyOwner when playerOwner owns the card, and playerOwner otherwise; an
        // enemy-owned card therefore makes the local player the opponent.
        Player playerOpponent = playerSelf == GameControl.Instance.playerOwner ? GameControl.Instance.enemyOwner : GameControl.Instance.playerOwner;

        // With an empty suffix, these are just the colored names that open each sentence.
        string playerSelfText = GameControl.Instance.GetPlayerColorizedString(playerSelf, "");
        string playerOppText = GameControl.Instance.GetPlayerColorizedString(playerOpponent, "");

        // Cards whose text describes harm open with playerOppText, the target, and cards whose
        // text describes a gain open with playerSelfText, the owner.
        switch (card.nameEnum)
        {

            // Example: if the enemy plays this, playerOpponent is playerOwner, so the local
            // player's colored name opens the sentence.
            case CardName.AdvancedPersistentDoS:
                message = playerOppText + " has become the target of an advanced Denial of Service attack. This is causing disruptions with their services.";
                break;
            case CardName.AdvancedPersistentThreat:
                message = playerOppText + " has a Trojan Horse in their systems that is giving an attacker the ability to easily gain access and do significant damage.";
                break;
            // A protective card, so the owner's name is used even when the enemy plays it.
            case CardName.AdvancedThreatMonitoring:
                message = playerSelfText + " has installed sensors to help analyst find threats and remove them before they do harm.";
                break;
            case CardName.All_In_OneComputer:
                message = playerSelfText + " has bought an All-In-One computer to increase productivity.";
                break;
            // Opposite subjects for similar names: AntiMalwareNotUpdated names the opponent, while
            // AntiMalware__Virus below names the owner.
            case CardName.AntiMalwareNotUpdated:
                message = playerOppText + " did not update their anti-virus software and they are now vulnerable to attacks from malware and viruses!";
                break;
            case CardName.AntiMalware__Virus:
                message = playerSelfText + " installed up-to-date anti-virus software on their computer systems. They are now protected from known malware and virus attacks.";
                break;
            case CardName.AttendSecurityConference:
                message = playerSelfText + " attended a security conference and gained valuable information from cybersecurity experts.";
                break;
            case CardName.BackupFailure:
                message = playerOppText + " has a faulty backup system that is unreadable and no longer responding to input.";
                break;
            case CardName.BackupPowerGenerator:
                message = playerSelfText + " acquired a backup power generator which will help to maintain system availabilty in the event of a power outage.";
                break;
            // BudgetCuts and BudgetIncreased follow the same split, with the loss naming the
            // opponent and the gain naming the owner.
            case CardName.BudgetCuts:
                message = playerOppText + " has suffered an unexpected financial loss and can no longer afford to operate one of their assets.";
                break;
            case CardName.BudgetIncreased:
                message = playerSelfText + " received additional funding and are able to upgrade one of their systems!";
                break;
            // Only text is chosen here; any cost or timing in a sentence, such as CERT's, is not
            // applied by this method.
            case CardName.CERT:
                message = playerSelfText + " activated CERT. The team can implement defenses immedietly at a small cost.";
                break;
            case CardName.CISO:
                message = playerSelfText + " has hired a CISO. Their other personnel are working more efficiently.";
                break;
            case CardName.CyberPatriot:
                message = playerSelfText + " participated in CyberPatriot and learned about securing their systems from a range of vulnerabilities.";
                break;
            case CardName.CyberThreatAnalysis:
                message = playerSelfText + " has implemented a process to investigate internala and external vulnerabilites and match them with cyber attacks to defend their system.";
                break;
            case CardName.DataBackup:
                message = playerSelfText + " implemented a data backup mechanism to protect their data from integrity issues and unexpected mechanical failure.";
                break;
            // DataDestruction, DataExfiltration and the other data-loss texts name the opponent,
            // while the data assets such as DatabaseServer name the owner.
            case CardName.DataDestruction:
                message = playerOppText + " had a server maliciously attacked and all of the data stored there was destroyed.";
                break;
            case CardName.DataDisposalPolicy:
                message = playerSelfText + " implemented a policy of shredding, clearing, and similarly protecting all confidential data that they discard to prevent it from being read by unauthorized sources.";
                break;
            case CardName.DataExfiltration:
                message = playerOppText + " had an attacker access a server and violate the confidentiality of data on that system by distributing copies all of the data.";
                break;
            case CardName.DatabaseServer:
                message = playerSelfText + " invested in a database server which may be used to store large sets of data.";
                break;
            case CardName.DedicatedServer:
                message = playerSelfText + " upgraded one of their desktop computers to a dedicated server.";
                break;
            case CardName.DefenseInDepth:
                message = playerSelfText + " applied an information assurance concept to ensure they have multiple defenses in place.";
                break;
            case CardName.DenialOfService:
                message = playerOppText + " is being attacked with a Denial of Service (DoS). One of their systems is unable to function for a short time.";
                break;
            case CardName.DesktopComputer:
                message = playerSelfText + " bought a desktop computer to increase their productivity.";
                break;
            case CardName.DigitalMediaArchive:
                message = playerSelfText + " is storing valuable archives of digital media on their servers.";
                break;
            case CardName.DumpsterDive:
                message = playerOppText + " had their discarded data searched by attackers in an attempt to gain valuable information that might have been left in a readable state.";
                break;
            case CardName.Encryption:
                message = playerSelfText + " encrypted their router, which encodes their cleartext wireless data transmissions into an unreadable cipher. Malicious actors will not be able to understand any wireless traffic they capture.";
                break;
            case CardName.EnhancedThreatProtection:
                message = playerSelfText + " acquired a service that would monitor their emails for suspicious emails and protect their data.";
                break;
            // Hardware-loss cards such as this one, HardwareFailure and UnscheduledMaintenance
            // name the opponent as the one losing the asset.
            case CardName.ExtremeOverheating:
                message = playerOppText + " had one of their assets severely overheat and has been rendered unusable.";
                break;
            case CardName.FailedCertification:
                message = playerOppText + " has potentially lost an employee because they failed to renew their certification.";
                break;
            case CardName.FinancialData:
                message = playerSelfText + " is storing valuable financial data on their servers.";
                break;
            case CardName.Firewall:
                message = playerSelfText + " installed a firewall on their network, which will prevent unauthorized access to their systems.";
                break;
            // FirewallNotUpdated names the opponent, unlike Firewall above, which names the owner
            // who installs it.
            case CardName.FirewallNotUpdated:
                message = playerOppText + " forgot to update their firewall rules! Attackers can now get past it with newer exploits.";
                break;
            case CardName.FootPrinting:
                message = playerOppText + " is the target of information gathering occuring on their systems.";
                break;
            case CardName.ForgotToPatchOS:
                message = playerOppText + " forgot to patch their operating system (OS)!";
                break;
            case CardName.Hacktivist:
                message = playerOppText + " has become the target of a nefarious group that opposes their political views.";
                break;
            case CardName.HardwareFailure:
                message = playerOppText + " has a system that is experiencing critical failure and it has become damaged beyond repair.";
                break;
            case CardName.Honeypot:
                message = playerSelfText + " has connected a honeypot to their network in an attempt to lure attackers into revealing their presence so that they might be prevented from gaining access.";
                break;
            case CardName.Host_BasedFirewall:
                message = playerSelfText + " established a firewall to be a barrier between trusted and untrusted networks.";
                break;
            case CardName.ILoveYouVirus:
                message = playerOppText + " received an e-mail with a subject title of \"I Love You\", but unfortunately when they opened the file attached to the e-mail, it destroyed files on that system.";
                break;
            case CardName.InformationSecurityAnalyst:
                message = playerSelfText + " has hired a new employee to protect their network and computer systems.";
                break;
            case CardName.InformationSharing:
                message = playerSelfText + " has implemented information sharing policies which aim to utilize actionable and timely information about cyber threats to reduce their operational risk.";
                break;
            case CardName.IntelligenceDrivenDefense:
                message = playerSelfText + " had implemented a policy made by Lockheed Martin to stop offensive maneuvers during an offensive attack.";
                break;
            // Gets the same bracketed text as the default, built from the card object's name
            // rather than from nameEnum.
            case CardName.ISAOMembership:
                message = "[Message needed for: " + card.name + ".]";
                break;
            case CardName.ISPConnection:
                message = playerSelfText + " contracted with an Internet Service Provider (ISP) to connect their systems to the Internet.";
                break;
            case CardName.ITSecurityConsultant:
                message = playerSelfText + " has payed for an IT Security Consultant to come in and advise them how to best protect their security objectives.";
                break;
            case CardName.ITSecurityEngineer:
                message = playerSelfText + " has hired a new employee to provide system maintenance and run security checks on their systems.";
                break;
            // Names the opponent as the one monitored; separately, a Keylogger in the local
            // player's play changes the flag chosen in HandleCardClicked.
            case CardName.Keylogger:
                message = playerOppText + " is being monitored by a keylogger which is revealing, recording, and transmitting every action they take.";
                break;
            case CardName.LaptopComputer:
                message = playerSelfText + " connected a laptop computer to their wireless network and increased their productivity.";
                break;
            case CardName.MaliciousApp:
                message = playerOppText + " downloaded a malicious app onto thier phone which is sends out private information when executed.";
                break;
            case CardName.MobileDeviceManagement:
                message = playerSelfText + " has installed software to allow them to allow or deny different devices access to the network.";
                break;
            case CardName.OSUpdate:
                message = playerSelfText + " updated their operating systems (OS) to secure them against known security vulnerabilties.";
                break;
            case CardName.PasswordCracked:
                message = playerOppText + " chose a weak password to protect their systems and it was easily guessed by an attacker, allowing them to access those systems.";
                break;
            case CardName.PenetrationTester:
                message = playerSelfText + " has hired a new employee to break into their network to help find security vulnerabilities.";
                break;
            case CardName.Phishing:
                message = playerOppText + " responded to an illegitimate e-mail that asked for their personal information and credentials. An attacker now has access to their systems.";
                break;
            case CardName.PhishingTraining:
                message = playerSelfText + " attended a specialized course on phishing and is able to identify and avoid being affected by a phishing attack.";
                break;
            case CardName.PingFlood:
                message = playerOppText + " is the target of a persistent denial of service attack. Their system is flooded with random data.";
                break;
            case CardName.PingofDeath:
                message = playerOppText + " was targeted with a malformed ping packet that crashed their system and allowed the injection of malicious code.";
                break;
            case CardName.PolymorphicMalware:
                message = playerOppText + " is being affected by malware that rewrites itself to avoid detection by signature-based anti-virus software.";
                break;
            case CardName.PoorEncryptionKey:
                message = playerOppText + " chose a weak encryption key that was easily guessed by an attacker, breaking the encryption of their wireless transmissions.";
                break;
            // The sentence mentions a skipped turn, but this method only displays text and applies
            // no game effect.
            case CardName.PowerOutage:
                message = playerOppText + " is experiencing a power outage. Without power, their systems will be offline and their turn will be skipped.";
                break;
            case CardName.PrivacyViolation:
                message = playerOppText + " was careless with the data they stored and accidentially made personally identifiable information accessible to the public.";
                break;
            case CardName.Ransomware:
                message = playerOppText + " has been affected by ransomware which has encrypted files on one of their systems and locked it down, rendering it unusable for a period of time.";
                break;
            case CardName.RecruitmentDrive:
                message = playerSelfText + " has held a recruitment drive in the attempts to bring in new qualified employees.";
                break;
            case CardName.RedundantSystem:
                message = playerSelfText + " invested in a backup to one of their assets so that it can be easily replaced with minimal operational impact in the event that the asset malfunctions.";
                break;
            // Personnel threats such as RogueEmployee name the opponent, while hires such as
            // PenetrationTester and SecurityManager name the owner.
            case CardName.RogueEmployee:
                message = playerOppText + " has had a disgruntled employee that allowed a major security breach into their systems.";
                break;
            case CardName.ScholarshipForService:
                message = playerSelfText + " signed up for the Scholarship for Service program, which provides funding to qualified applicants in exchange for government service.";
                break;
            case CardName.ScientificResearch:
                message = playerSelfText + " is storing valuable scientific research on one of their servers.";
                break;
            case CardName.SecurityManager:
                message = playerSelfText + " has hired a new employee to manage security strategies for the company.";
                    break;
            case CardName.SecuritySystemsAdmin:
                message = playerSelfText + " has hired a new employee to manage user accounts and system monitoring.";
                break;
            case CardName.SecurityTraining:
                message = playerSelfText + " attended a security training course that described popular phishing e-mail scams and techniques for protecting against those scams.";
                break;
            case CardName.Smartphone:
                message = playerSelfText + " got a smartphone to add to their network to increase productivity.";
                break;
            case CardName.Smishing:
                message = playerOppText + " was the target of a phishing attack that went through a message app on a device.";
                break;
            case CardName.SpearPhishing:
                message = playerOppText + " has become the victim of a deliberate phishing campaign that obtained confidential data by imitating relevant legitimate services.";
                break;
            case CardName.SpoofedScan:
                message = playerOppText + " was scanned by an adversary who spoofed their IP address so to appear that the attack came from another location.";
                break;
            case CardName.Spoofing__Hacking:
                message = playerOppText + " had their login credentials spoofed by an attacker and confidential data is being stolen.";
                break;
            case CardName.Spyware:
                message = playerOppText + " has had their systems infected with spyware, which is able to monitor their activities and transmit that data to an attacker.";
                break;
            case CardName.StrategicPlanning:
                message = playerSelfText + " has devised a strategy that is intended to reduce their operational risk and increase their efficiency.";
                break;
            case CardName.Tablet:
                message = playerSelfText + " got a tablet which is a mobile device that can improve productivity on the go.";
                break;
            case CardName.ThreatAnalysis:
                message = playerSelfText + " is observing the threat landscape and devising strategies to reduce their vulnerability to attacks.";
                break;
            // Authentication and network defenses like this one name the owner, because the
            // owner's own systems gain them.
            case CardName.Two_FactorAuthentication:
                message = playerSelfText + " has added Two-Factor Authentication to their network to increase network security";
                break;
            case CardName.TrojanHorseMalware:
                message = playerOppText + " downloaded software they thought was legitimate and valuable but it is secretly sending copies of their files to an attacker.";
                break;
            case CardName.UnscheduledMaintenance:
                message = playerOppText + " had a server shut down unexpectedly. It will require some maintenance be restored to operational status.";
                break;
            case CardName.WirelessRouter:
                message = playerSelfText + " added a wireless router to their network and their wireless systems can connect to this device.";
                break;
            case CardName.WirelessSniffing:
                message = playerOppText + " is transmitting wireless data which is being captured by an attacker through a wireless sniffing attack.";
                break;
            // The last listed case; any CardName after it needs its own case to get a sentence.
            case CardName.ZeroDayExploit:
                message = playerOppText + " is being affected by a new security exploit that has not been patched or protected against by conventional methods.";
                break;

            // Any CardName without its own case lands here and shows the object's name in
            // brackets.
            default:
                message = "[Message needed for: " + card.name + ".]";
                break;
        }

        // Exactly one sentence goes to the console per call; nothing is written to the message
        // log.
        tabletopUI.UpdateCenterConsoleMessage(message);
    }
}
