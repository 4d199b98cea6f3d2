using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Multi-page form for a new profile. Password, avatar and security questions show only when
/// playing online.
/// </summary>
public class ProfileCreatorView : MonoBehaviour
{
    public ColorPicker                      colorPicker;                  // Selects the main color used by the player.
    public Image                            colorPickerStatus;            // Shows the color currently being selected.
    public ValidatedInputField              playerNameInput;              // User's profile name.
    public GameObject                       passwordControlContainer;     // Holds password GUI elements, so it can be hidden.
    public ValidatedInputField              playerPasswordInput;          // User's account password to log in with.
    public GameObject                       passwordVerificationControlContainer; // Holds password verification GUI elements, so it can be hidden.
    public ValidatedInputField              playerPasswordVerifyInput;          // For the user to re-enter password and verify it.
    public GameObject                       avatarControlContainer;       // Holds avatar selection GUI elements, so it can be hidden.
    public Image                            avatarIcon;                   // Display image of selected avatar.
    public Button                           prevAvatarButton;             // Choose the previous avatar in the list.
    public Button                           nextAvatarButton;             // Go to the next avatar in the list.
    public ValidatedDropdownInputField      question1;                    // Security question 1
    public ValidatedDropdownInputField      question2;                    // Security question 2
    public ValidatedDropdownInputField      question3;                    // Security question 3
    private Dictionary<string, int>         questionIDMap;                // All questions available for selection.
    
    public List<GameObject>                 profilePageObjects;           // Profile creation has multiple "pages"
    public Button                           prevPageButton;               // Go to the previous page.
    public Button                           nextPageButton;               // Go to the next page.
    
    public Button                           submitButton;                 // Submits the request to create a new profile.
    public Button                           closeButton;                  // Discards current changes and closes the window.

    public static System.Action<PlayerData> onProfileCreated;             // Observers call this method when profile has been successfully created.
    public TextMeshProUGUI                  errorMessage;                 // Display the error message to the user.
    
    private Dictionary<string, Sprite>      avatars;                      // All avatars available for selection.
    private List<string>                    avatarNames;                  // Names of all avatars.
    private int                             currentAvatarIndex;           // Index of the avatar currently being selected.
    private int                             currentProfilePageIndex;      // Index of the current page of the profile creation window.

    void Start()
    {
        colorPicker.onColorChanged += UpdateColorPickerStatus;
        
        submitButton.onClick.AddListener(()=>{ValidateSubmission();});             // Validate submitted changes
        closeButton.onClick.AddListener(()=>{CloseWindow();});                      // Close the window
        
        // Avatar buttons
        prevAvatarButton.onClick.AddListener(()=>{PrevAvatar();});
        nextAvatarButton.onClick.AddListener(()=>{NextAvatar();});
        
        // Page control buttons
        prevPageButton.onClick.AddListener(()=>{PrevPage();});
        nextPageButton.onClick.AddListener(()=>{NextPage();});

        // Inputs to collect if playing online
        CTD.Settings.onOnlineStatusChanged += HandleOnlineStatusChange;
        // Subscribing alone would leave the online inputs wrong until the first status change, so
        // visibility is set here from the current setting.
        SetOnlineInputsVisible(CTD.Settings.instance.isPlayingOnline);  // need to initialize visibility of inputs
        
        UpdatePaginationButtonDisplay();
        UpdatePageDisplay(currentProfilePageIndex);

        // Security questions
        SetSecurityQuestions();

        // Drop down controls, for can't-repeat validation
        UpdateValidSecurityQuestionOptions();
        // Any change to one question rebuilds all three lists, so no question can be picked twice.
        question1.onValueChanged += UpdateValidSecurityQuestionOptions;
        question2.onValueChanged += UpdateValidSecurityQuestionOptions;
        question3.onValueChanged += UpdateValidSecurityQuestionOptions;

        // Need initial choices set-up
        question1.SetValue(0);
        question2.SetValue(0);
        question3.SetValue(0);
    }

    private void SetSecurityQuestions()
    {
        questionIDMap = new Dictionary<string, int>();
        UpdateValidSecurityQuestionOptions();
    }

    /// <summary>
    /// Each list leaves out the other two current selections. The order matters little because
    /// every change triggers a full rebuild.
    /// </summary>
    private void UpdateValidSecurityQuestionOptions()
    {
        // choices for 1 shouldn't include choices selected for two and three.
        question1.SetDropdownOptions(questionIDMap, new HashSet<string>{question2.GetCurrentSelection(), question3.GetCurrentSelection()});
        // choices for 2 shouldn't include choices selected for one and three.
        question2.SetDropdownOptions(questionIDMap, new HashSet<string>{question1.GetCurrentSelection(), question3.GetCurrentSelection()});
        // choices for 3 shouldn't include choices selected for one and two
        question3.SetDropdownOptions(questionIDMap, new HashSet<string>{question1.GetCurrentSelection(), question2.GetCurrentSelection()});
    }
    
    private void CloseWindow()
    {
        ClearInputData();
        SetActive(false);
    }

    private void HandleOnlineStatusChange(bool isOnline) 
    {
        SetOnlineInputsVisible(isOnline);    // Required inputs will display if playing online
    }

    private void OnDestroy()
    {
        CTD.Settings.onOnlineStatusChanged -= HandleOnlineStatusChange;
    }

    private void SetOnlineInputsVisible(bool isOnline) 
    {
        passwordControlContainer.SetActive(isOnline);
        passwordVerificationControlContainer.SetActive(isOnline);
        avatarControlContainer.SetActive(isOnline);
        question1.gameObject.SetActive(isOnline);
        question2.gameObject.SetActive(isOnline);
        question3.gameObject.SetActive(isOnline);
        // The avatar list is built lazily on first going online, and the index resets to 0 each
        // time the inputs are shown.
        if (isOnline) {
			if (avatarNames == null) {
				LoadAvatarData();
			}
            if (avatarNames.Count > 0) {
                currentAvatarIndex = 0;
                SetAvatarToDisplay(currentAvatarIndex);
            }
        }
    }
    
    private void UpdateColorPickerStatus(Color color)
    {
        colorPickerStatus.color = color;
    }
    
    /// <summary>
    /// Only one page is active at a time. The index stays between 0 and Count - 1.
    /// </summary>
    private void PrevPage()
    {
        if (currentProfilePageIndex == 0)
        {
            return;
        }
        
        profilePageObjects[currentProfilePageIndex].SetActive(false);
        --currentProfilePageIndex;
        profilePageObjects[currentProfilePageIndex].SetActive(true);

        UpdatePaginationButtonDisplay();
    }

    private void UpdatePaginationButtonDisplay()
    {
        if (currentProfilePageIndex == 0) // First page, nothing before it
        {
            prevPageButton.gameObject.SetActive(false);
        }
        else
        {
            prevPageButton.gameObject.SetActive(true);
        }

        // The submit button shows only on the last page, so a profile cannot be submitted before
        // every page has been seen.
        if (currentProfilePageIndex == profilePageObjects.Count - 1) // Final page, nothing after it
        {
            nextPageButton.gameObject.SetActive(false);
            submitButton.gameObject.SetActive(true);
        }
        else
        {
            nextPageButton.gameObject.SetActive(true);
            submitButton.gameObject.SetActive(false);
        }
    }

    private void UpdatePageDisplay(int index)
    {
        foreach (GameObject pageObj in profilePageObjects)
        {
            pageObj.SetActive(false);
        }
        profilePageObjects[index].SetActive(true);
    }

    private void NextPage()
    {
        if (currentProfilePageIndex == profilePageObjects.Count - 1)
        {
            return;
        }

        profilePageObjects[currentProfilePageIndex].SetActive(false);
        ++currentProfilePageIndex;
        profilePageObjects[currentProfilePageIndex].SetActive(true);
        UpdatePaginationButtonDisplay();
    }

    /// <summary>
    /// Wraps to the last avatar when moving back from the first one.
    /// </summary>
    private void PrevAvatar()
    {
        if (currentAvatarIndex == 0)
        {
            currentAvatarIndex = avatarNames.Count - 1;
        }
        else 
        {
            --currentAvatarIndex;
        }

        SetAvatarToDisplay(currentAvatarIndex);
    }

    /// <summary>
    /// Wraps to the first avatar after the last one.
    /// </summary>
    private void NextAvatar()
    {
        if (currentAvatarIndex >= avatarNames.Count - 1)
        {
            currentAvatarIndex = 0;
        }
        else
        {
            ++currentAvatarIndex;
        }

        SetAvatarToDisplay(currentAvatarIndex);
    }

    private void LoadAvatarData()
    {
        avatars = Resources.LoadAll<Sprite>("Images/Avatars").ToDictionary(sprite => sprite.name);
        avatarNames = avatars.Keys.ToList();
    }

    private void SetAvatarToDisplay(int avatarIndex)
    {
        avatarIcon.sprite = avatars[avatarNames[avatarIndex]];
    }
    
    /// <summary>
    /// Checks the fields in a fixed order and stops at the first error, so only one message shows
    /// at a time. Every field is reset to OK first so earlier error marks are cleared.
    /// </summary>
    private void ValidateSubmission()
    {
        string playerName = playerNameInput.inputField.text.Trim();
        string playerPassword = playerPasswordInput.inputField.text;
        string avatarName = null;
        PlayerData data = null;
        string errMessage = null;
        
        errorMessage.text = "";
        playerNameInput.SetStatus(InputStatus.OK);
        playerPasswordInput.SetStatus(InputStatus.OK);
        playerPasswordVerifyInput.SetStatus(InputStatus.OK);
        question1.SetStatus(InputStatus.OK);
        question2.SetStatus(InputStatus.OK);
        question3.SetStatus(InputStatus.OK);

        // Check for a valid password
        if (passwordControlContainer.activeSelf && playerPasswordInput.inputField.text.Equals(string.Empty))
        {
            errorMessage.text += "A password is required.\n";
            playerPasswordInput.SetStatus(InputStatus.Error);
            return;
        }

        // Check for verification
        if (passwordVerificationControlContainer.activeSelf && playerPasswordVerifyInput.inputField.text.Equals(string.Empty))
        {
            errorMessage.text += "Please type your password again in the verification box to continue.\n";
            playerPasswordVerifyInput.SetStatus(InputStatus.Error);
            return;
        }

        // Make sure verification matches the selected password
        if (!playerPasswordInput.inputField.text.Equals(playerPasswordVerifyInput.inputField.text) )
        {
            errorMessage.text += "Passwords do not match. Please try again.\n";
            playerPasswordInput.SetStatus(InputStatus.Error);
            playerPasswordVerifyInput.SetStatus(InputStatus.Error);
            return;
        }

        // The name was trimmed above, so a name made only of whitespace fails here.
        if (playerName.Equals(string.Empty))
        {
            errorMessage.text += "Invalid player name - cannot be empty or only contain whitespace.\n";
            playerNameInput.SetStatus(InputStatus.Error);
            return;    
        }

        if (question1.gameObject.activeSelf && question1.inputField.text.Equals(string.Empty)) 
        {
            errorMessage.text += "Answer missing for security question.\n";
            question1.SetStatus(InputStatus.Error);
            return;
        }

        if (question2.gameObject.activeSelf && question2.inputField.text.Equals(string.Empty)) 
        {
            errorMessage.text += "Answer missing for security question.\n";
            question2.SetStatus(InputStatus.Error);
            return;
        }

        if (question3.gameObject.activeSelf && question3.inputField.text.Equals(string.Empty)) 
        {
            errorMessage.text += "Answer missing for security question.\n"; 
            question3.SetStatus(InputStatus.Error);
            return;
        }

        if (CTD.Settings.instance.isPlayingOnline)
        {
            avatarName = avatarNames[currentAvatarIndex];
            Dictionary<int, string> securityQA = new Dictionary<int, string>
            {
                [question1.currentQuestionID] = question1.inputField.text,
                [question2.currentQuestionID] = question2.inputField.text,
                [question3.currentQuestionID] = question3.inputField.text
            };
            errMessage = ProfileWriter.CreateProfile(
                playerName, playerPassword, colorPickerStatus.color, 
                avatarName, securityQA);
        }
        else 
        {
            errMessage = ProfileWriter.CreateOfflineProfile(false);
        }

        // A non-null result from the writer is an error message. It is shown against the name
        // field.
        if (errMessage != null)
        {
            errorMessage.text += errMessage;
            playerNameInput.SetStatus(InputStatus.Error);
            return;
        }

        // we've succeeded, do next
        data = CTD.ProfileReader.LoadProfile(playerName, playerPassword); // Read in the newly created profile to make sure it matches
        if (data == null)
        {
            errorMessage.text += "Profile could not be loaded. Please try again.\n";
            return;
        }

        // Let observers know a new profile has been created
        if (onProfileCreated != null)
        {
            onProfileCreated(data);
        }

        // Clean up and make window invisible
        ClearInputData();
        SetActive(false);
    }

    /// <summary>
    /// Also returns to the first page, so the form reopens at its start.
    /// </summary>
    private void ClearInputData()
    {
        playerNameInput.Clear();
        playerPasswordInput.Clear();
        playerPasswordVerifyInput.Clear();
        colorPicker.Reset();
        errorMessage.text = "";
        question1.inputField.text = "";
        question2.inputField.text = "";
        question3.inputField.text = "";

        // Reset user pagination
        currentProfilePageIndex = 0;
        UpdatePageDisplay(currentProfilePageIndex);
        UpdatePaginationButtonDisplay();
    }
    
    // Shows or hides the profile creation window.
    public void SetActive(bool isActive)
    {
        // Show window
        if (isActive)
        {
            this.gameObject.SetActive(true);
        }
        // Hide window
        else
        {
            this.gameObject.SetActive(false);
        }
    }

}
