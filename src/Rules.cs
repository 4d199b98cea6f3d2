using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class contains methods generically applicable to all aspects of game logic and states, including the enforcment of rules.
/// </summary>
/// <remarks>
/// Ownership of a cardObject.
/// Play limit.
/// </remarks>
public class Rules : MonoBehaviour
{

    //Victory by score
    public static int pointsToWin = 30;
    /// <summary>
    /// Score that ends the game as a stalemate rather than a win; it is far above pointsToWin, so a
    /// player would normally reach 30 first. Both values are static and shared by every Rules
    /// instance.
    /// </summary>
    public static int pointsToDeclareStalemate = 128;

    /// <summary>
    /// Method to check if a card can be played. Returns true if the card can be played, returns false if the card cannot be played.
    /// </summary>
    /// <param name="cardObject">The <a href="T:UnityEngine.GameObject">GameObject</a> to be checked to see if it can be played.</param>
    /// <returns>Returns true if the card can be played, returns false if the card cannot be played.</returns>
    public static bool CheckPlayability(GameObject cardObject)
    {
        //Create variables to store values and references to check against
        Player turnPlayer = GameControl.Instance.currentPlayer;
        Player playerControled = GameControl.Instance.playerOwner;
        Player enemy = GameControl.Instance.enemyOwner;
        Card componentCard = cardObject.GetComponent<Card>();
        Player cardControler = componentCard.owner;
        // The opponent is worked out from the card's owner, not from whose turn it is, so an Event
        // played out of turn still checks against the right side.
        Player cardOpponent = (cardControler == playerControled) ? enemy : playerControled;
        List<GameObject> cardChecker = new List<GameObject>();
        // The per-turn limit of non-Event cards. GetPlayabilityFailureMessage repeats this 3 as a
        // literal, so both must change together or the message will disagree with the rule.
        int maxCards = 3;
        CardName cardName = componentCard.nameEnum;
        bool canPlay = false;

        //Check to see if the card is not owned by the player that is calling the method/currently the turn player
        if (!GameControl.Instance.hasGameStarted)
        {
            // The game has not been started, which prevents card play
            return false;
        }
        else if ((componentCard.owner != turnPlayer) && (componentCard.cardType != CardType.Event))
        {
            // It is not the player's turn
            return false;
        }
        else if (GameData.cardCounter == maxCards && componentCard.cardType != CardType.Event)
        {
            // Too many cards have already been played
            return false;
        }
        else if (turnPlayer.drawingCard == true)
        {
            // No reason string covers this case, so GetPlayabilityFailureMessage falls through to
            // the card-specific text while a card is being drawn.
            return false;
        }
        else
        {
            switch (cardName)
            {
                case CardName.AdvancedPersistentDoS:
                    // This card can only be played if the opponent does not have a Host-Based Firewall in play.
                    canPlay = (!cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall)) ? true : false;
                    break;

                case CardName.AdvancedPersistentThreat:
                    // This card can only be played if the controler has a Trojan Horse in play, and the 
                    // opponent does not have a Security Systems Admin asset.
                    canPlay = (cardControler.HasAnyNamedCardInPlay(CardName.TrojanHorseMalware) && !cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin)) ? true : false;
                    break;

                case CardName.AdvancedThreatMonitoring:
                    // This card can only be played if the controler does not have an existing Advanced Threat Monitoring in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.AdvancedThreatMonitoring)) ? true : false;
                    break;

                case CardName.All_In_OneComputer:
                    // This card can only be played if the controler has fewer Asset - Servers, Desktop Computers, or All In One Computers than
                    // the controler's ISP Connection asset x 2.
                    int serversPlusDesktops = cardControler.GetCountOfCardNameInZone(CardName.DesktopComputer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.All_In_OneComputer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.Smartphone, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.Tablet, ZoneType.Asset);
                    int maxServers = cardControler.GetCountOfCardNameInZone(CardName.ISPConnection, ZoneType.Asset) * 2;
                    // Slot rule: each ISP Connection supports two devices among desktops, servers,
                    // all-in-ones, smartphones and tablets. For example, 1 ISP and 2 devices gives
                    // 2 < 2, which is false, so a third device is refused. With no ISP the limit
                    // is 0 and nothing can be played.
                    if (serversPlusDesktops < maxServers)
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.AntiMalware__Virus:
                    // This card can only be played if the controler does not have an existing Anti-Malware/Virus card in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus)) ? true : false;
                    break;

                case CardName.AntiMalwareNotUpdated:
                    // This card can only be played if the opponent has an Anti-Malware/Virus card in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus);
                    break;

                case CardName.AttendSecurityConference:
                    // This card has no conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.BackupFailure:
                    // This card can only be played if the opponent has a Data Backup asset in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DataBackup);
                    break;

                case CardName.BackupPowerGenerator:
                    // This card can only be played if the controler does not already have the Backup Failure card in play.
                    canPlay = (!cardControler.HasCardInPlay(CardName.BackupFailure)) ? true : false;
                    break;

                case CardName.BudgetCuts:
                    // This card can only be played if the opponent has any assets in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DesktopComputer, CardName.LaptopComputer, CardName.WirelessRouter, CardName.ISPConnection, CardName.ISAOMembership,
                        CardName.ScholarshipForService, CardName.ScientificResearch, CardName.DatabaseServer, CardName.DedicatedServer, CardName.DataBackup, CardName.DigitalMediaArchive,
                        CardName.FinancialData, CardName.All_In_OneComputer);
                    break;

                case CardName.BudgetIncreased:
                    // This card can only be played if the player has an Asset - System in play, other than the card used in the payment portion.
                    canPlay = cardControler.HasAnyNamedCardInPlay(CardName.DesktopComputer, CardName.LaptopComputer, CardName.All_In_OneComputer);
                    break;

                case CardName.CERT:
                    // This card can only be played when it is not the controler's turn and the opponent has played an attack.
                    if ((GameControl.Instance.currentPlayer != cardControler) && (cardOpponent.hasPlayedAttk == true))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.CISO:
                    // This card can only be played if the controler does not already have one in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.CISO)) ? true : false;
                    break;

                case CardName.CyberPatriot:
                    // This card can only be played if the opponent has an Attack - Exploit card named: Phishing, Password Cracked, or Forgot to Patch OS currently in play.
                    canPlay = (cardOpponent.HasAnyNamedCardInPlay(CardName.Phishing, CardName.PasswordCracked, CardName.ForgotToPatchOS)) ? true : false;
                    break;

                case CardName.CyberThreatAnalysis:
                    // This card can only be played if there is another copy of any attack card (other than Cyber Threat Analysis) in your opponents field that
                    // is also in either players discard pile (such as counter attacks like Hack Back).
                    foreach (GameObject attack in cardOpponent.attacks)
                    {
                        foreach (GameObject cardD in cardOpponent.discard)
                        {
                            if (attack.name == cardD.name)
                            {
                                if (attack.GetComponent<Card>().cardType == CardType.Attack)
                                {
                                    canPlay = true;
                                }
                            }
                        }
                        foreach (GameObject oppD in turnPlayer.discard)
                        {
                            if (attack.name == oppD.name)
                            {
                                if (attack.GetComponent<Card>().cardType == CardType.Attack)
                                {
                                    canPlay = true;
                                }
                            }
                        }
                    }
                    break;

                case CardName.DataBackup:
                    // This card can only be played if the controler has one or more Asset - Servers in play.
                    if ((cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset)) > 0)
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.DatabaseServer:
                    // This card can only be played if the controler has an ISP "slot" available.
                    if ((cardControler.GetCountOfCardNameInZone(CardName.DesktopComputer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.All_In_OneComputer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.Smartphone, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.Tablet, ZoneType.Asset))
                        < (cardControler.GetCountOfCardNameInZone(CardName.ISPConnection, ZoneType.Asset) * 2))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.DataDestruction:
                    // This card can only be played if the opponent has an Asset - Server in play, but not a Security Systems Admin card.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer) && !cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin);
                    break;

                case CardName.DataDisposalPolicy:
                    // This card can only be played if the controler does not already have a Data Disposal Policy in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.DataDisposalPolicy)) ? true : false;
                    break;

                case CardName.DataExfiltration:
                    // This card can only be played if the opponent has an Asset - Server in play, but not a Security Systems Admin card.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer) && !cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin);
                    break;

                case CardName.DedicatedServer:
                    // This card can only be played if the controler has a Desktop Computer in play and no more Asset-Servers, Desktop Computers, or All In One Computers than the controler's
                    // ISP Connection asset x 2.
                    if (cardControler.HasCardInPlay(CardName.DesktopComputer) &&
                        (cardControler.GetCountOfCardNameInZone(CardName.DesktopComputer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.All_In_OneComputer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.Smartphone, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.Tablet, ZoneType.Asset))
                        <= (cardControler.GetCountOfCardNameInZone(CardName.ISPConnection, ZoneType.Asset) * 2))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.DefenseInDepth:
                    // This card can only be played if the controler does not already have this card in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.DefenseInDepth)) ? true : false;
                    break;

                case CardName.DenialOfService:
                    // This card can only be played if the opponent has any Asset - Systems in play and does not have a Host-Based Firewall in play.
                    cardChecker = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, new CardSubtype[] { CardSubtype.System, CardSubtype.WirelessSystem });
                    // Disabled (compromised) systems are removed from the list, so only working
                    // ones count. The list is iterated through ToArray because removing from a
                    // List while enumerating it directly would throw.
                    foreach (GameObject cardCheck in cardChecker.ToArray())
                    {
                        if (cardCheck.GetComponent<Card>().disabled)
                        {
                            cardChecker.Remove(cardCheck);
                        }
                    }
                    canPlay = ((cardChecker.Count > 0) && (!cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall))) ? true : false;
                    break;

                case CardName.DesktopComputer:
                    // This card can only be played if the controler has fewer Asset-Servers, Desktop Computers, or All In One Computers than the controler's
                    // ISP Connection asset x 2.
                    if ((cardControler.GetCountOfCardNameInZone(CardName.DesktopComputer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.All_In_OneComputer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.Smartphone, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.Tablet, ZoneType.Asset))
                        < (cardControler.GetCountOfCardNameInZone(CardName.ISPConnection, ZoneType.Asset) * 2))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.DigitalMediaArchive:
                    // This card can only be played in the control also has an Asset - Server in play.
                    canPlay = cardControler.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer);
                    break;

                case CardName.DumpsterDive:
                    // This card can only be played if the opponent does not have a Security Systems Admin in play.
                    canPlay = !cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin);
                    break;

                case CardName.Encryption:
                    // This card can only be played if the controler has a Wireless Router in play.
                    if (cardControler.HasAnyNamedCardInPlay(CardName.WirelessRouter))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.EnhancedThreatProtection:
                    // This card can only be played if the controler does not already have an Enhanced Threat Protection card in play, and does have a Defense - Software card in play.
                    if (!cardControler.HasAnyNamedCardInPlay(CardName.EnhancedThreatProtection))
                    {
                        if (cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Defense, CardType.Defense, CardSubtype.Software).Count > 0)
                        {
                            canPlay = true;
                        }
                    }
                    break;

                case CardName.ExtremeOverheating:
                    // This card can only be played if the opponent has a Asset - System or Asset - Server in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DesktopComputer, CardName.LaptopComputer, CardName.DatabaseServer, CardName.DedicatedServer, CardName.All_In_OneComputer);
                    break;

                case CardName.FailedCertification:
                    // This card has no conditions that would prevent it it being played.
                    canPlay = true;
                    // Besides setting playability, this clears requiresChoice when the opponent
                    // has no Personnel, so the card resolves without asking for a target. This
                    // side effect happens whenever playability is checked.
                    if (cardOpponent.GetCardsOfSubType(CardSubtype.Personnel).Count == 0)
                    {
                        componentCard.requiresChoice = false;
                    }
                    break;

                case CardName.FinancialData:
                    // This card can only be played in the control also has an Asset - Server in play.
                    canPlay = cardControler.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer);
                    break;

                case CardName.Firewall:
                    // This card can only be played if the controler does not already have one in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.Firewall)) ? true : false;
                    break;

                case CardName.FirewallNotUpdated:
                    // This card can only be played if the opponent does have a Firewall card in play.
                    canPlay = (cardOpponent.HasAnyNamedCardInPlay(CardName.Firewall) || cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall)) ? true : false;
                    break;

                case CardName.FootPrinting:
                    // This card can only be played if the opponent does NOT have an Enhanced Threat Protection card in play.
                    canPlay = (!cardOpponent.HasCardInPlay(CardName.EnhancedThreatProtection)) ? true : false;
                    break;

                case CardName.ForgotToPatchOS:
                    // This card can only be played if the opponent has at least one card in their hand to discard, or if they have an OS Update card in play (which
                    // they will need to discard first).
                    canPlay = (cardOpponent.HasAnyNamedCardInPlay(CardName.OSUpdate) || (cardOpponent.hand.Count > 0)) ? true : false;
                    break;

                case CardName.Hacktivist:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.HardwareFailure:
                    // This card can only be played if the opponent has a Asset - System (DesktopComputer, LaptopComputer, All_In_One) in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DesktopComputer, CardName.LaptopComputer, CardName.All_In_OneComputer);
                    break;

                case CardName.Honeypot:
                    // This card can only be played if the controler has an Asset - Server in play, but does not have an existing Honeypot card in play.
                    canPlay = cardControler.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer) && !cardControler.HasAnyNamedCardInPlay(CardName.Honeypot);
                    break;

                case CardName.Host_BasedFirewall:
                    // This card can only be played if the controler does not already have one in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall)) ? true : false;
                    break;

                case CardName.ILoveYouVirus:
                    // This card can only be played if the opponent does NOT have an Anti-Malware card in play.
                    canPlay = (!cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus)) ? true : false;
                    break;

                case CardName.InformationSecurityAnalyst:
                    // This card can only be played if the turn player has at least one card in their defense zone or in their discard pile.
                    if ((turnPlayer.GetCardsOfTypeInZone(ZoneType.Defense).Count > 0) || (turnPlayer.GetCardsOfTypeInZone(ZoneType.Discard, CardType.Asset).Count > 0))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.InformationSharing:
                    // This card can only be played if the controler does not already have an Information Sharing card in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.InformationSharing)) ? true : false;
                    break;

                case CardName.IntelligenceDrivenDefense:
                    // This card can only be played if the controler does not already have an Intelligence Driven Defense card in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.IntelligenceDrivenDefense)) ? true : false;
                    break;

                case CardName.ISAOMembership:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.ISPConnection:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.ITSecurityConsultant:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.ITSecurityEngineer:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.Keylogger:
                    // This card can only be played if the controler does not already have an Keylogger card in play, and the opponent does not have an Anti-Malware card in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.Keylogger) && !cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus)) ? true : false;
                    break;

                case CardName.LaptopComputer:
                    // This card can only be played if the controler has a Wireless Router card in play.
                    canPlay = (cardControler.HasAnyNamedCardInPlay(CardName.WirelessRouter)) ? true : false;
                    break;

                case CardName.MaliciousApp:
                    // This card can only be played if the opponent has any Mobile or System cards in play.
                    canPlay = ((cardOpponent.GetCardsOfSubType(CardSubtype.System).Count > 0) || (cardOpponent.GetCardsOfSubType(CardSubtype.Mobile).Count > 0));
                    break;

                case CardName.OSUpdate:
                    // This card can only be played if the control does not already have one in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.OSUpdate));
                    break;

                case CardName.MobileDeviceManagement:
                    // This card can only be played if the control does not already have one in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.MobileDeviceManagement));
                    break;

                case CardName.PasswordCracked:
                    // This card can only be played if the opponent does not have a Security Systems Admin or Two_Factor_Authentication in play.
                    canPlay = !(cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin, CardName.Two_FactorAuthentication));
                    break;

                case CardName.PenetrationTester:
                    // This card can only be played if the opponent has a attacks (any) in play.
                    if (cardOpponent.GetCardsOfTypeInZone(ZoneType.Attack, CardType.Attack).Count > 0)
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.Phishing:
                    // This card can only be played if the opponent does not have a Security Systems Admin or Enhanced Threat Protection in play.
                    canPlay = !cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin, CardName.EnhancedThreatProtection);
                    break;

                case CardName.PhishingTraining:
                    // This card can only be played if the controled has a Phishing or Spear Phishing in play.
                    canPlay = (cardOpponent.HasAnyNamedCardInPlay(CardName.Phishing, CardName.SpearPhishing));
                    break;

                case CardName.PingFlood: //PING FLOOD
                    // This card can only be played if the opponent has one or more uncompromised Asset - Systems in play, and the opponent does not have a Host-Based Firewall in play.
                    cardChecker = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, new CardSubtype[] { CardSubtype.System, CardSubtype.WirelessSystem, CardSubtype.Server });
                    foreach (GameObject cardCheck in cardChecker.ToArray())
                    {
                        if (cardCheck.GetComponent<Card>().disabled)
                        {
                            cardChecker.Remove(cardCheck);
                        }
                    }
                    canPlay = ((!cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall)) && (cardChecker.Count > 0)) ? true : false;
                    break;

                case CardName.PingofDeath:
                    // This card can only be played if the opponent has one or more uncompromised Asset - Systems in play, the opponent does not have a Host-Based Firewall in play, 
                    // and the controler does not already have a Ping of Death in play.
                    cardChecker = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, new CardSubtype[] { CardSubtype.System, CardSubtype.WirelessSystem });
                    foreach (GameObject cardCheck in cardChecker.ToArray())
                    {
                        if (cardCheck.GetComponent<Card>().disabled)
                        {
                            cardChecker.Remove(cardCheck);
                        }
                    }
                    canPlay = ((!cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall)) && (cardChecker.Count > 0) && (!cardControler.HasAnyNamedCardInPlay(CardName.PingofDeath))) ? true : false;
                    break;

                case CardName.PolymorphicMalware:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.PoorEncryptionKey:
                    // This card can only be played if the opponent has an Encryption card in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.Encryption);
                    break;

                case CardName.PowerOutage:
                    // This card can only be played if the controler does not already have one of those cards in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.PowerOutage)) ? true : false;
                    break;

                case CardName.PrivacyViolation:
                    // This card can only be played if the opponent has one or more Asset - Data cards in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DigitalMediaArchive, CardName.FinancialData, CardName.ScientificResearch);
                    break;

                case CardName.Ransomware:
                    // This card can only be played if the opponent has one or more uncompromised Asset - Systems in play, and the opponent does not Anti-Malware virus card in play.
                    cardChecker = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, new CardSubtype[] { CardSubtype.System, CardSubtype.WirelessSystem });
                    foreach (GameObject cardCheck in cardChecker.ToArray())
                    {
                        if (cardCheck.GetComponent<Card>().disabled)
                        {
                            cardChecker.Remove(cardCheck);
                        }
                    }
                    canPlay = !(cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus)) && (cardChecker.Count > 0);
                    break;

                case CardName.RecruitmentDrive:
                    // This card can only be played if the controler has two additional cards in their hand after playing this card.
                    if (turnPlayer.hand.Count >= 2)
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.RedundantSystem:
                    // This card can only be played if the controler does not already have a Redundant System card in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.RedundantSystem)) ? true : false;
                    break;

                case CardName.RogueEmployee:
                    // This card can only be played if the opponent has any Defense cards in play.
                    if (cardOpponent.GetCardsOfTypeInZone(ZoneType.Defense, CardType.Defense).Count > 0)
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.ScholarshipForService:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.ScientificResearch:
                    // This card can only be played if the controler has an Asset - Server in play.
                    canPlay = cardControler.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer);
                    break;

                case CardName.SecurityManager:
                    // This card does not have any conditions that would prevent it being played.
                    canPlay = true;
                    break;

                case CardName.SecuritySystemsAdmin:
                    // This card can only be played if the controler does not already have a having a Security Systems Admin card in play.
                    canPlay = (!cardControler.HasCardInPlay(CardName.SecuritySystemsAdmin));
                    break;

                case CardName.SecurityTraining:
                    // This card can only be played if the controled has a Password Cracked or Phishing in play.
                    canPlay = (cardOpponent.HasAnyNamedCardInPlay(CardName.PasswordCracked, CardName.Phishing));
                    break;

                case CardName.Smartphone:
                    // This card can only be played if the controler has fewer Asset-Servers, Desktop Computers, or All In One Computers than the controler's
                    // ISP Connection asset x 2.
                    if ((cardControler.GetCountOfCardNameInZone(CardName.DesktopComputer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.All_In_OneComputer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.Smartphone, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.Tablet, ZoneType.Asset))
                        < (cardControler.GetCountOfCardNameInZone(CardName.ISPConnection, ZoneType.Asset) * 2))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.Smishing:
                    // This card can only be played if the opponent has a Mobile device or a Asset - WirelessSystem in play.
                    canPlay = (cardOpponent.GetCardsOfSubType(CardSubtype.WirelessSystem).Count > 0) || (cardOpponent.GetCardsOfSubType(CardSubtype.Mobile).Count > 0);
                    break;

                case CardName.SpearPhishing:
                    // This card can only be played if the opponent does not have a Security Systems Admin or Enhanced Threat Protection in play.
                    canPlay = !cardOpponent.HasAnyNamedCardInPlay(CardName.SecuritySystemsAdmin, CardName.EnhancedThreatProtection);
                    break;

                case CardName.SpoofedScan:
                    // This card can only be played if the opponent does not have an Enhanced Threat Protection in play.
                    canPlay = !cardOpponent.HasAnyNamedCardInPlay(CardName.EnhancedThreatProtection);
                    break;

                case CardName.Spoofing__Hacking:
                    // This card can only be played if the opponent does not have a Firewall, Security Systems Admin, or Two-Factor Authentication in play.
                    canPlay = !cardOpponent.HasAnyNamedCardInPlay(CardName.Firewall, CardName.SecuritySystemsAdmin, CardName.Two_FactorAuthentication);
                    break;

                case CardName.Spyware:
                    // This card can only be played if the opponent does not have an Anti-Malware card in play.
                    canPlay = (!cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus)) ? true : false;
                    break;

                case CardName.StrategicPlanning:
                    // This card does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.Tablet:
                    // This card can only be played if the controler has fewer Asset-Servers, Desktop Computers, or All In One Computers than the controler's
                    // ISP Connection asset x 2.
                    if ((cardControler.GetCountOfCardNameInZone(CardName.DesktopComputer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.DedicatedServer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.DatabaseServer, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.All_In_OneComputer, ZoneType.Asset) +
                        cardControler.GetCountOfCardNameInZone(CardName.Smartphone, ZoneType.Asset) + cardControler.GetCountOfCardNameInZone(CardName.Tablet, ZoneType.Asset))
                        < (cardControler.GetCountOfCardNameInZone(CardName.ISPConnection, ZoneType.Asset) * 2))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.ThreatAnalysis:
                    // This does not have any conditions that would prevent it it being played.
                    canPlay = true;
                    break;

                case CardName.Two_FactorAuthentication:
                    // This card can only be played if the control does not already have one in play.
                    canPlay = (!cardControler.HasAnyNamedCardInPlay(CardName.Two_FactorAuthentication)) ? true : false;
                    break;

                case CardName.TrojanHorseMalware:
                    // This card can only be played if the opponent does not have an Anti-Malware card in play.
                    canPlay = (!cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus)) ? true : false;
                    break;

                case CardName.UnscheduledMaintenance:
                    // This card can only be played if the opponent has an Asset - Server in play.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer);
                    break;

                case CardName.WirelessRouter:
                    // This card does not have any conditions that would prevent it being played.
                    canPlay = true;
                    break;

                case CardName.WirelessSniffing:
                    // This card can only be played if the opponent has a Wireless router in play, and does not have an Encryption or Enhanced Threat Protection card in play.
                    if (cardOpponent.HasAnyNamedCardInPlay(CardName.WirelessRouter) && !cardOpponent.HasAnyNamedCardInPlay(CardName.Encryption, CardName.EnhancedThreatProtection))
                    {
                        canPlay = true;
                    }
                    break;

                case CardName.ZeroDayExploit:
                    // This card can only be played if the opponent has an Asset - Server in play, but not a Security Systems Admin card.
                    canPlay = cardOpponent.HasAnyNamedCardInPlay(CardName.DatabaseServer, CardName.DedicatedServer) && !cardOpponent.HasCardInPlay(CardName.SecuritySystemsAdmin);
                    break;

                default:
                    break;
            }
            // Any card name without a case here keeps canPlay at false, so a new card stays
            // unplayable until it gets a case of its own.
            return canPlay;
        }
    }

    /// <summary>
    /// When a card cannot be played, this method returns an explanitory string.
    /// </summary>
    /// <param name="cardObject">The <a href="T:UnityEngine.GameObject">GameObject</a> to be checked to see if it can be played.</param>
    /// <returns>The reason why a card cannot be played.</returns>
    public static string GetPlayabilityFailureMessage(GameObject cardObject)
    {
        //Create variables to store values and references to check against
        Player turnPlayer = GameControl.Instance.currentPlayer;
        Player playerControled = GameControl.Instance.playerOwner;
        Player enemy = GameControl.Instance.enemyOwner;
        Card componentCard = cardObject.GetComponent<Card>();
        Player cardControler = componentCard.owner;
        Player cardOpponent = (cardControler == playerControled) ? enemy : playerControled;
        CardName cardName = componentCard.nameEnum;

        if (!GameControl.Instance.hasGameStarted)
        {
            // These first three checks mirror the early-out order in CheckPlayability, so the
            // reason shown matches the first rule that failed. The drawing-card check has no
            // message.
            return GameControl.Instance.GetPlayerColorizedString(componentCard.owner, "") + ": Cards cannot be played at this time, as the game has not yet begun.";
        }
        else if ((componentCard.owner != turnPlayer) && (componentCard.cardType != CardType.Event))
        {
            return GameControl.Instance.GetPlayerColorizedString(componentCard.owner, "") + ": That card cannot be played when it is not your turn.";
        }
        else if ((GameData.cardCounter == 3) && (componentCard.cardType != CardType.Event))
        {
            return GameControl.Instance.GetPlayerColorizedString(componentCard.owner, "") + ": You have reached the limit of non-Event cards that can be played during your turn.";
        }
        else
        {
            // Card names without a case below return only this general sentence, with no specific
            // reason.
            string returnString = "You cannot play the " + EnumHelper.GetCardDisplayName(componentCard.nameEnum) + " card at this time. ";
            switch (cardName)
            {
                case CardName.AdvancedPersistentDoS:
                    returnString += "The opponent has a Host-Based Firewall in play.";
                    break;

                case CardName.AdvancedPersistentThreat:
                    returnString += "The opponent is not currently being affected by a Trojan Horse.";
                    break;

                case CardName.AdvancedThreatMonitoring:
                    returnString += "You already have a copy of that card in play.";
                    break;

                case CardName.All_In_OneComputer:
                    returnString += "Your ISP Connection cannot support any additional Asset - Servers, Desktop Computers, or All In One Computers.";
                    break;

                case CardName.AntiMalware__Virus:
                    returnString += "You already have a copy of that card in play.";
                    break;

                case CardName.AntiMalwareNotUpdated:
                    returnString += "The opponent does not have an Anti-Malware/Virus defense in play.";
                    break;

                case CardName.BackupFailure:
                    returnString += "The opponent does not have a Data Backup asset in play.";
                    break;

                case CardName.BudgetCuts:
                    returnString += "The opponent does not have any assets in play.";
                    break;

                case CardName.BudgetIncreased:
                    returnString += "You do not have any valid Asset - Systems in play.";
                    break;

                case CardName.CyberPatriot:
                    returnString += "You are not currently being affected by any Phishing, Password Cracked, or Forgot to Patch OS cards.";
                    break;

                case CardName.CyberThreatAnalysis:
                    returnString += "There is not another copy of any attack card in your opponents field that is also in either players discard pile.";
                    break;

                case CardName.DataBackup:
                    returnString += "There are no valid Asset - Servers in play.";
                    break;

                case CardName.DatabaseServer:
                    returnString += "Your ISP Connection cannot support any additional Asset - Servers or Desktop Computers.";
                    break;

                case CardName.DataDestruction:
                    returnString += "The opponent does not have any vulnerable Asset - Servers in play.";
                    break;

                case CardName.DataDisposalPolicy:
                    returnString += "You already have a copy of that card in play.";
                    break;

                case CardName.DataExfiltration:
                    returnString += "The opponent does not have any vulnerable Asset - Servers in play.";
                    break;

                case CardName.DedicatedServer:
                    if (!cardControler.HasCardInPlay(CardName.DesktopComputer))
                    {
                        returnString += "You do not have any Desktop Computers to upgrade.";
                    }
                    else
                    {
                        returnString += "Your ISP Connection cannot support any additional Asset - Servers or Asset - Systems.";
                    }
                    break;

                case CardName.DefenseInDepth:
                    returnString += "You already have a copy of that card in play";
                    break;

                case CardName.DenialOfService:
                    if (cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall))
                    {
                        returnString += "The opponent has a Host-Based Firewall in play.";
                    }
                    else
                    {
                        returnString += "The opponent does not have any Asset - Systems available to affect.";
                    }
                    break;

                case CardName.DesktopComputer:
                    returnString += "Your ISP Connection cannot support any additional Asset - Servers or Asset - Systems.";
                    break;

                case CardName.DigitalMediaArchive:
                    returnString += "You do not have an Asset - Server in play.";
                    break;

                case CardName.Encryption:
                    // CheckPlayability only tests for the router. If both conditions pass, no
                    // reason is added.
                    if (cardControler.HasAnyNamedCardInPlay(CardName.Encryption))
                    {
                        returnString += "You already have a copy of that card in play.";
                    }
                    else if (!cardControler.HasAnyNamedCardInPlay(CardName.WirelessRouter))
                    {
                        returnString += "You do not have a Wireless Router in play.";
                    }
                    break;

                case CardName.EnhancedThreatProtection:
                    if (cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Defense, CardType.Defense, CardSubtype.Software).Count == 0)
                    {
                        returnString += "You do not have a Defense - Software in play.";
                    }
                    else
                    {
                        returnString += "You already have a copy of that card in play.";
                    }
                    break;

                case CardName.ExtremeOverheating:
                    returnString += "You do not have any Asset - System or Asset - Server cards in play.";
                    break;

                case CardName.FinancialData:
                    returnString += "You do not have an Asset - Server in play.";
                    break;

                case CardName.Firewall:
                    returnString += "You already have a copy of that card in play.";
                    break;

                case CardName.FirewallNotUpdated:
                    returnString += "The opponent does not have a Firewall in play.";
                    break;

                case CardName.FootPrinting:
                    returnString += "Your opponent has an Enhanced Threat Protection in play.";
                    break;

                case CardName.ForgotToPatchOS:
                    returnString += "The opponent does not have any cards in their hand to discard.";
                    break;

                case CardName.HardwareFailure:
                    returnString += "The opponent does not have an Asset - System in play.";
                    break;

                case CardName.Honeypot:
                    returnString += "You do not have an Asset - Server in play.";
                    break;

                case CardName.Host_BasedFirewall:
                    returnString += "You already have a copy of that card in play.";
                    break;

                case CardName.ILoveYouVirus:
                    returnString += "This card is being prevented by the Anti-Malware/Virus card that the opponent has in play.";
                    break;

                case CardName.InformationSharing:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.IntelligenceDrivenDefense:
                    returnString += "You already have a coy of this card in play.";
                    break;

                case CardName.Keylogger:
                    if (cardOpponent.HasAnyNamedCardInPlay(CardName.AntiMalware__Virus))
                    {
                        returnString += "This card is being prevented by the Anti-Malware/Virus card that the opponent has in play.";
                    }
                    else
                    {
                        returnString += "You already have a Keylogger in play.";
                    }
                    break;

                case CardName.LaptopComputer:
                    returnString += "You do not have a Wireless Router in play.";
                    break;

                case CardName.MaliciousApp:
                    returnString += "The opponent doesn't have any Mobile, System, or Wireless System cards in play.";
                    break;

                case CardName.MobileDeviceManagement:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.OSUpdate:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.PhishingTraining:
                    returnString += "You are not currently being affected by a Phishing or Spear Phishing attack.";
                    break;

                case CardName.PingFlood:
                    if (cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall))
                    {
                        returnString += "Your opponent has a Host-Based Firewall in play.";
                    }
                    else
                    {
                        returnString += "Your opponent does not have a Asset - System or Asset - Server available to affect.";
                    }
                    break;

                case CardName.PingofDeath:
                    if (cardOpponent.HasAnyNamedCardInPlay(CardName.Host_BasedFirewall))
                    {
                        returnString += "Your opponent has a Host-Based Firewall in play.";
                    }
                    else
                    {
                        returnString += "Your opponent does not have a Asset - System available to affect.";
                    }
                    break;

                case CardName.PoorEncryptionKey:
                    returnString += "The opponent is not currently using encryption.";
                    break;

                case CardName.PowerOutage:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.PrivacyViolation:
                    returnString += "The opponent does not have any Asset - Data cards in play.";
                    break;

                case CardName.Ransomware:
                    returnString += "The opponent does not have an Asset - System in play or has an Anti-Malware Virus in play.";
                    break;

                case CardName.RedundantSystem:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.ScientificResearch:
                    returnString += "You do not have an Asset - Server in play.";
                    break;

                case CardName.SecurityTraining:
                    returnString += "You are not currently being affected by a Phishing or Password Cracked card.";
                    break;

                case CardName.Smartphone:
                    returnString += "Your ISP Connection cannot support any additional Asset - Systems.";
                    break;

                case CardName.Smishing:
                    returnString += "Your opponent doesn't have an Asset - Mobile or Asset - Wireless System in play.";
                    break;

                case CardName.SpoofedScan:
                    returnString += "Your opponent has an Enhanced Threat Protection in play.";
                    break;

                case CardName.Spoofing__Hacking:
                    returnString += "This card is being prevented by the Firewall card that the opponent has in play.";
                    break;

                case CardName.Spyware:
                    returnString += "This card is being prevented by the Anti-Malware/Virus card that the opponent has in play.";
                    break;

                case CardName.Tablet:
                    returnString += "Your ISP Connection cannot support any additional Asset - Systems.";
                    break;

                case CardName.Two_FactorAuthentication:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.TrojanHorseMalware:
                    returnString += "This card is being prevented by the Anti-Malware/Virus card that the opponent has in play.";
                    break;

                case CardName.UnscheduledMaintenance:
                    returnString += "The opponent does not have an Asset - Server in play.";
                    break;

                case CardName.WirelessRouter:
                    returnString += "You already have a copy of this card in play.";
                    break;

                case CardName.WirelessSniffing:
                    if (!cardOpponent.HasAnyNamedCardInPlay(CardName.WirelessRouter))
                    {
                        returnString += "The opponent does not have a Wireless Router in play.";
                    }
                    else if (cardOpponent.HasAnyNamedCardInPlay(CardName.Encryption))
                    {
                        returnString += "This card is being prevented by the Encryption card that the opponent has in play.";
                    }
                    break;

                case CardName.ZeroDayExploit:
                    returnString += "The opponent does not have an Asset - Server in play.";
                    break;

                default:
                    break;
            }
            return returnString;
        }
    }

    /// <summary>
    /// Returns a list containing any card on either player's field that the selected card can be played on.
    /// </summary>
    /// <param name="cardObject">The <a href="T:UnityEngine.GameObject">GameObject</a> to be checked to see what cards it can be played on.</param>
    /// <returns>Returns a list containing any cards in the game that the selcted card can be played on.</returns>
    public static List<GameObject> GetValidTargetsForCard(GameObject cardObject)
    {
        //This method builds a list of GameObjects based on a enemy of the card played and returns this list as the valid target list
        List<GameObject> validTargets = new List<GameObject>();
        Card card = cardObject.GetComponent<Card>();
        Player cardControler = card.owner;
        Player cardOpponent = (cardControler == GameControl.Instance.playerOwner) ? GameControl.Instance.enemyOwner : GameControl.Instance.playerOwner;
        CardName cardName = card.nameEnum;

        switch (cardName)
        {
            case CardName.AdvancedThreatMonitoring:
                // This returns the player's own hand list rather than a copy, so a caller that
                // changes validTargets changes the hand itself. The same applies to the hand and
                // defenses lists returned below.
                validTargets = cardOpponent.hand;
                break;

            case CardName.BackupFailure:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Asset, CardName.DataBackup);
                break;

            case CardName.BudgetCuts:
                validTargets = cardOpponent.GetCardsOfTypeInZone(ZoneType.Asset, CardType.Asset);
                break;

            case CardName.CyberPatriot:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Attack, CardName.PasswordCracked, CardName.Phishing, CardName.ForgotToPatchOS);
                break;

            case CardName.CyberThreatAnalysis:
                List<GameObject> attackList = new List<GameObject>();
                // A card is added once for each matching discard entry, so duplicates appear when
                // copies are in both piles or in one pile more than once. Unlike CheckPlayability,
                // this does not filter by Attack type.
                foreach (GameObject attack in cardOpponent.attacks)
                {
                    foreach (GameObject oppD in cardOpponent.discard)
                    {
                        if (attack.name == oppD.name)
                        {
                            attackList.Add(attack);
                        }
                    }
                    foreach (GameObject cardD in cardControler.discard)
                    {
                        if (attack.name == cardD.name)
                        {
                            attackList.Add(attack);
                        }
                    }
                }
                validTargets = attackList;
                break;

            case CardName.DataBackup:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.DataDestruction:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.DataExfiltration:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.DedicatedServer:
                validTargets = cardControler.GetCardsOfNameInZone(ZoneType.Asset, CardName.DesktopComputer, CardName.All_In_OneComputer, CardName.LaptopComputer);
                break;

            case CardName.DigitalMediaArchive:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.ExtremeOverheating:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server, CardSubtype.System, CardSubtype.WirelessSystem);
                break;

            case CardName.DenialOfService:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.System, CardSubtype.WirelessSystem);
                foreach (GameObject obj in validTargets.ToArray())
                {
                    // Every candidate is logged before the disabled ones are filtered out.
                    Debug.Log(obj.name);
                    if (obj.GetComponent<Card>().disabled)
                    {
                        validTargets.Remove(obj);
                    }
                }
                break;

            case CardName.FailedCertification:
                validTargets = cardOpponent.GetCardsOfSubType(CardSubtype.Personnel);
                break;

            case CardName.FinancialData:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.ScientificResearch:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.FirewallNotUpdated:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Defense, CardName.Firewall, CardName.Host_BasedFirewall);
                break;

            case CardName.Honeypot:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.MaliciousApp:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.System, CardSubtype.WirelessSystem, CardSubtype.Mobile);
                break;

            case CardName.MobileDeviceManagement:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.System, CardSubtype.WirelessSystem, CardSubtype.Mobile);
                break;

            case CardName.PhishingTraining:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Attack, CardName.Phishing, CardName.SpearPhishing);
                break;

            case CardName.PingFlood:
                // Disabled assets are not filtered here, unlike the PingFlood playability check.
                // As a result, a card may be listed as a target even though it did not count
                // toward playability.
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Asset, CardName.DesktopComputer, CardName.LaptopComputer, CardName.All_In_OneComputer,
                    CardName.DatabaseServer, CardName.DedicatedServer);
                break;

            case CardName.PingofDeath:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Asset, CardName.DesktopComputer, CardName.LaptopComputer, CardName.All_In_OneComputer);
                foreach (GameObject obj in validTargets.ToArray())
                {
                    if (obj.GetComponent<Card>().disabled)
                    {
                        validTargets.Remove(obj);
                    }
                }
                break;

            case CardName.PoorEncryptionKey:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Defense, CardName.Encryption);
                break;

            case CardName.PrivacyViolation:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Data);
                break;

            case CardName.Ransomware:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.System, CardSubtype.WirelessSystem);
                break;

            case CardName.RecruitmentDrive:
                validTargets = cardControler.hand;
                break;

            case CardName.RogueEmployee:
                List<GameObject> personnelList = cardOpponent.GetCardsOfSubType(CardSubtype.Personnel);
                if (personnelList.Count > 0)
                {
                    foreach (GameObject item in personnelList.ToArray())
                    {
                        // Personnel that are Attack cards are dropped. If none remain, the target
                        // falls back to the opponent's whole defense list.
                        if (item.GetComponent<Card>().cardType == CardType.Attack)
                        {
                            personnelList.Remove(item);
                        }
                    }
                    if (personnelList.Count > 0)
                    {
                        validTargets = personnelList;
                        break;
                    }
                    else
                    {
                        validTargets = cardOpponent.defenses;
                        break;
                    }

                }
                else
                {
                    validTargets = cardOpponent.defenses;
                    break;
                }

            case CardName.SecurityManager:
                validTargets = cardControler.hand;
                break;

            case CardName.Smishing:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Mobile, CardSubtype.WirelessSystem);
                break;

            case CardName.UnscheduledMaintenance:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.ZeroDayExploit:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.Server);
                break;

            case CardName.HardwareFailure:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.System, CardSubtype.WirelessSystem);
                break;

            case CardName.SecurityTraining:
                validTargets = cardOpponent.GetCardsOfNameInZone(ZoneType.Attack, CardName.Phishing, CardName.PasswordCracked);
                break;

            case CardName.SpoofedScan:
                validTargets = cardOpponent.hand;
                break;

            case CardName.ForgotToPatchOS:
                validTargets = cardOpponent.GetListForZoneType(ZoneType.Hand);
                // Reads the hand through the zone lookup, while other hand-targeting cases use the
                // hand field directly.
                break;

            case CardName.BudgetIncreased:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.System, CardSubtype.WirelessSystem);
                break;

            case CardName.Encryption:
                validTargets = cardControler.GetCardsOfTypeAndSubtypeInZone(ZoneType.Asset, CardType.Asset, CardSubtype.WirelessNetwork);
                break;

            case CardName.Two_FactorAuthentication:
                validTargets = cardOpponent.GetCardsOfTypeAndSubtypeInZone(ZoneType.Attack, CardType.Attack, CardSubtype.Hack);
                // Hacks whose base score is below -2 are removed, so only milder hacks, -2 or
                // higher, can be targeted.
                foreach (GameObject obj in validTargets.ToArray()) { if (obj.GetComponent<Card>().baseScoreValue < -2) { validTargets.Remove(obj); } }
                break;

            default:
                break;
        }
        return validTargets;
    }

    /// <summary>
    /// Checks to see if a <c>Card</c> has been trigerred by a specific <c>Event</c> or <c>Card</c>. Returns true if the card triggers, returns false if it does not.
    /// </summary>
    /// <param name="card">The <c>Card</c> that the method will check to see if it has trigerred.</param>
    /// <param name="catalyst">The <c>Event</c> or <c>Card</c> that the method will check to see if it triggered by.</param>
    /// <returns>Returns true if the card has been trigerred, returns false if it does not.</returns>
    public static bool CheckTriggered(Card card, Card catalyst = null)
    {
        //Create variables to store values and references to check against
        CardName cardName = card.nameEnum;
        Player cardControler = card.owner;
        bool isTriggered = false;

        switch (cardName)
        {
            case CardName.AdvancedThreatMonitoring:
                if ((catalyst.cardType == CardType.Attack) && (catalyst.owner != cardControler))
                {
                    isTriggered = true;
                }
                break;

            case CardName.FootPrinting:
                // FootPrinting reacts to its own owner's attacks, while the monitoring defenses
                // react to the other side's attacks.
                if ((catalyst.cardType == CardType.Attack) && (catalyst.owner == cardControler))
                {
                    isTriggered = true;
                }
                break;

            case CardName.IntelligenceDrivenDefense:
                if ((catalyst.cardType == CardType.Attack) && (catalyst.owner != cardControler))
                {
                    isTriggered = true;
                }
                break;

            case CardName.MobileDeviceManagement:
                // Triggers whenever the owner has any System, Mobile or Wireless System card; the
                // catalyst does not matter. Cards that match more than one subtype may be counted
                // twice, but only a count above zero is checked.
                List<GameObject> countCards = card.owner.GetCardsOfSubType(CardSubtype.System);
                countCards.AddRange(card.owner.GetCardsOfSubType(CardSubtype.Mobile));
                countCards.AddRange(card.owner.GetCardsOfSubType(CardSubtype.WirelessSystem));
                if (countCards.Count > 0)
                {
                    isTriggered = true;
                }
                break;

            default:
                break;
        }
        return isTriggered;
    }

    /// <summary>
    /// Checks to see if a <c>Card</c> has been delayed. Returns true if the card is delayed, returns false if it is not.
    /// </summary>
    /// <param name="card">The <c>Card</c> that the method will check to see if it has been delayed.</param>
    /// <returns>Returns true if the card has been delayed, returns false if it is not.</returns>
    public static bool CheckDelayed(Card card)
    {
        //Create variables to store values and references to check against
        bool isDelayed = false;

        // Always false: no card is delayed by these rules.
        return isDelayed;
    }
}
