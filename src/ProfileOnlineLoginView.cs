using TMPro;
using System;
using CTD;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Sign-in window that counts failed attempts per user name and hides the sign-in button for a
/// growing delay once a name has failed three times.
/// </summary>
public class ProfileOnlineLoginView : MonoBehaviour
{
    public GameObject viewObject;
    public TextMeshProUGUI errorText;
    public ValidatedInputField usernameInput;
    public ValidatedInputField passwordInput;
    public Button signIn;
    public Button closeWindow;

    /// <summary>
    /// Maintains a dictionary of number of login attempts while the user has learned the username and is trying various passwords.  
    /// We maintain a counter for each username so that a naughty user that makes login attempts on multiple usernames can't effectively bypass our protection scheme
    /// </summary>
    public Dictionary<string, int> loginAttempts;

    public static Action onWindowClosed;
    public static Action<PlayerData> onProfileLoaded;

    private void Start()
    {
        // Counters live only for the lifetime of this component, so reloading the scene starts
        // every user name back at zero attempts.
        loginAttempts = new Dictionary<string, int>();

        closeWindow.onClick.AddListener(() => 
        { 
            CloseWindow(); 
        });

        signIn.onClick.AddListener(() =>
        {
            ProfileReader.LoadProfile(usernameInput.inputField.text, passwordInput.inputField.text);
        });

        // Subscribe to ProfileReader login events
        ProfileReader.onAccountLoginSucceeded += OnSuccessfulLogin;
        // These static events outlive the view, so OnDestroy unsubscribes from them.
        ProfileReader.onAccountLoginFailed += OnFailedLogin;
    }

    private void OnDestroy()
    {
        ProfileReader.onAccountLoginSucceeded -= OnSuccessfulLogin;
        ProfileReader.onAccountLoginFailed -= OnFailedLogin;
    }

    /// <summary>
    /// Increments the number of failed login attempts for a specific username
    /// </summary>
    /// <param name="username"></param>
    private void AddAttemptCounter(string username)
    {
        // Username is not in the dictionary, so it's the first time this user has attempted to login.  Add it to the dictionary and set counter to 0.
        if (loginAttempts.ContainsKey(username) == false) loginAttempts.Add(username, 0);
        // Increment the counter
        ++loginAttempts[username];
    }

    /// <summary>
    /// Upon a successful login, reset the credentials
    /// </summary>
    /// <param name="username"></param>
    private void ResetAttemptCounter(string username)
    {
        // Username doesn't exists -- shouldn't happen because one would need to first fail a login attempt to add it to the dictionary
        if (loginAttempts.ContainsKey(username) == false) loginAttempts.Add(username, 0);
        // Reset the counter
        loginAttempts[username] = 0;
    }

    public void CloseWindow()
    {
        SetLoginWindowActive(false);
        ClearInputs();

        if (onWindowClosed != null) onWindowClosed.Invoke();
    }

    public void SetLoginWindowActive(bool isActive)
    {
        viewObject.SetActive(isActive);
    }

    #region Login View

    /// <summary>
    /// Upon a failed login, add to the attempt counter and set a timer to enforce a delay on subsequent login attempts
    /// </summary>
    public void OnFailedLogin(string username)
    {
        errorText.text = "Invalid credentials.";
        AddAttemptCounter(username);
        // The counter is incremented before the delay is computed, so the third failure for a name
        // already triggers the one second lock.
        SetLoginDelayTimer(loginAttempts[username]);
    }

    public void OnSuccessfulLogin(PlayerData playerData)
    {
        // Success resets only the counter for this profile name, which must match the name the
        // failures were recorded under for the reset to take effect.
        ResetAttemptCounter(playerData.name);

        errorText.text = "Welcome " + playerData.name + "!";

        // Listeners run before the inputs are cleared, so they still see the typed user name and
        // password.
        if (onProfileLoaded != null) onProfileLoaded(playerData);
   
        ClearInputs();
        SetLoginWindowActive(false);
    }

    /// <summary>
    /// Access to the login button protected by the attempt counter. 
    /// Once the attempt count reaches 3, the login button is blocked for 2^(attempts - 3) seconds: one second at the third failed attempt,
    /// two seconds at the fourth, four seconds at the fifth, etc.
    /// </summary>
    /// <param name="attemptCount"></param>
    private void SetLoginDelayTimer(int attemptCount)
    {
        int ATTEMPTS_ALLOWED_W_O_DELAY = 3;

        // With the limit at 3, the first and second failures return here with no lock.
        if (attemptCount < ATTEMPTS_ALLOWED_W_O_DELAY) return;  // attemps allowed instantly, so exit

        ActivateSignInLock();   // Block the login attempts button

        // Set timer to block future login attempts since we have now failed 3 or more times
        float delayDurationInSeconds = Mathf.Pow(2, (attemptCount - ATTEMPTS_ALLOWED_W_O_DELAY));
        errorText.text = errorText.text + "\nFor security reasons, you have been delayed for " + delayDurationInSeconds.ToString("F0") + " seconds. Please try again.";

        // Invoke schedules on this MonoBehaviour, so disabling or destroying it before the delay
        // ends leaves the sign-in button hidden.
        Invoke(nameof(DeactivateSignInLock), delayDurationInSeconds);
    }

    #endregion

    #region Sign In Lock / Delay
    private void ActivateSignInLock()
    {
        signIn.gameObject.SetActive(false);
    }

    private void DeactivateSignInLock()
    {
        signIn.gameObject.SetActive(true);
    }
    #endregion

    private void ClearInputs()
    {
        errorText.text = "";
        usernameInput.inputField.text = "";
        passwordInput.inputField.text = "";
    }

}
