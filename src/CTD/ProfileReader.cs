/*
 * Loads the local player profile from XML, rebuilds it when the stored name does not match the
 * expected one, and reports login outcomes through static callbacks. LoadProfile sends offline
 * sign-in to LoadLocalProfile, which gets its document from LoadLocalXML. LoadLocalXML creates a
 * missing file with ProfileWriter and repairs a mismatched one through ReplaceGlitchedPlayerData
 * before returning it. A repair writes a fresh profile, signs it in, and then copies the old
 * statistics across.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
namespace CTD

{
    public class ProfileReader
    {
        /// <summary>
        /// Static and shared by every caller, and invoked only after a null check, so having no
        /// subscriber is allowed.
        /// </summary>
        public static Action<PlayerData> onAccountLoginSucceeded;
        public static Action<string> onAccountLoginFailed;
        public static List<string> GetAIProfileNames()
        {
            return XMLAI.GetAINames();
        }

        public static PlayerData LoadLocalProfile()
        {
            PlayerData playerData = null;
            string playerName =  "LocalPlayer";
            playerData = XML.GetPlayerData( LoadLocalXML( playerName ) );

            // A profile whose stored name differs is rebuilt, but null is returned and the success
            // callback is not raised.
            if( playerName != playerData.name )
            {
                playerData = ReplaceGlitchedPlayerData( playerData );
                return null;
            }

            if( onAccountLoginSucceeded != null )
            {
                onAccountLoginSucceeded( playerData );
            }
            return playerData;
        }
        private static PlayerData ReplaceGlitchedPlayerData( PlayerData glitchedPlayerData )
        {
            // Writes a fresh offline profile and then reloads it, so the returned data comes from
            // the new file, not the old one.
            ProfileWriter.CreateOfflineProfile( true );
            
            PlayerData newPlayerData = XML.GetPlayerData( LoadLocalXML( "LocalPlayer" ) );

            // The new profile is signed in before the old statistics are copied onto it.
            ProfileManager.instance.OnProfileSignIn( newPlayerData );
            
            // Currency is given the old total earnings plus 5000, not the old currency balance.
            newPlayerData.UpdateCurrency( glitchedPlayerData.totalEarnings + 5000 );
            newPlayerData.UpdateAccumulatedScore( glitchedPlayerData.accumulatedTotalScore );
            newPlayerData.UpdateGamesPlayed(glitchedPlayerData.gamesPlayed);
            newPlayerData.UpdateGamesWon(glitchedPlayerData.gamesWon);
            newPlayerData.UpdateGamesTied(glitchedPlayerData.gamesTied);

            // Losses are derived from the counts the new record now holds: 10 played, 4 won and 1
            // tied gives 5.
            int gamesLost = newPlayerData.gamesPlayed - ( newPlayerData.gamesWon + newPlayerData.gamesTied ) ; 
            
            newPlayerData.UpdateGamesLost( gamesLost );
            newPlayerData.UpdateRoundsPlayed(glitchedPlayerData.accumulatedRoundsPlayed);

            return newPlayerData; 

        }
       public static PlayerData LoadProfile(string playerName, string encryptedPassword = null)
       {
           // Offline, this signs in LocalPlayer whatever name is passed. Online, there is no
           // account source, so the login fails and it returns null.
           if (!Settings.instance.isPlayingOnline)
           {
               //If the player is not online, load a local profile
               return LoadLocalProfile();
           }
           else
           {
               if (onAccountLoginFailed != null)
               {
                   onAccountLoginFailed(playerName);
               }
               return null;
           }
       }

       public static PlayerData GetAIProfileData(string name)
       {
           return XML.GetPlayerData(name);
       }

       public static XmlDocument LoadXMLFromDatabase(PlayerData playerData)
       {
           // Always returns null, and no database read happens here.
           return null;
       }

        public static XmlDocument LoadLocalXML(string playerName)
        {
            XmlDocument xmlDocument = XML.LoadPlayerXML( playerName );
            
            
            if( xmlDocument == null )
            {
                // If the file is missing, a default offline profile is written and then loaded
                // again.
                ProfileWriter.CreateOfflineProfile(false);
                xmlDocument = XML.LoadPlayerXML( playerName );
            }
            else
            {
                PlayerData glitchedPlayerData = XML.GetPlayerData( xmlDocument );
                
                if( playerName != glitchedPlayerData.name )
                {
                    glitchedPlayerData = ReplaceGlitchedPlayerData( glitchedPlayerData );

                    xmlDocument = XML.LoadPlayerXML( playerName );
                }
            }

            return xmlDocument;
        }
    }
}
