/*
 * Owns the scene's UI panels and text fields and offers show and update calls that QuizManager
 * drives. Each Show method first calls HideUI, so only the requested panel stays active. The
 * answer panel's active state also serves as quiz state: QuizManager reads isAnswerVisible to
 * decide whether Continue checks an answer or moves on. Highscores persist per quiz in PlayerPrefs
 * under the quiz name followed by "highscore".
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Outcome of an input-mode answer; ShowAnswer picks the panel colour and header from it.
/// </summary>
public enum Correctness {correct, skipped, wrong}


public class UIManager : MonoBehaviour
{
    [SerializeField] GameObject contentSelectorUI;
    [SerializeField] GameObject quizTypeSelectorUI;

    [SerializeField] GameObject inputTextUI;
    [SerializeField] TMP_Text inputTextQuestion;

    [SerializeField] GameObject answerObject;
    [SerializeField] TMP_Text correctnessText;
    [SerializeField] TMP_Text answerText;
    [SerializeField] TMP_Text correctAnswerText;
    [SerializeField] Image answerImage;
    [SerializeField] GameObject skipButton;
    [SerializeField] TMP_Text scoreText;
    [SerializeField] TMP_Text highscoreText;

    /// <summary>
    /// Public because QuizManager reads the typed answer from it directly.
    /// </summary>
    public TMP_InputField inputTextInputField;

    [SerializeField] GameObject flashcardUI;
    [SerializeField] TMP_Text flashcardCountText;
    [SerializeField] GameObject flashcard;

    /// <summary>
    /// Set in Start from the flashcard object, replacing any Inspector value; QuizManager compares
    /// its text to decide how to flip.
    /// </summary>
    public TMP_Text flashcardText;



    QuizManager quizManager;
    DataManager dataManager;

    private void Start()
    {
        quizManager = GetComponent<QuizManager>();
        dataManager = GetComponent<DataManager>();

        // GetComponentInChildren checks the flashcard object itself before its children and
        // returns the first TMP_Text it finds.
        flashcardText = flashcard.GetComponentInChildren<TMP_Text>();

    }

    public void ExitGame()
    {
        // Saves the current score as the highscore if it beats the stored one; Application.Quit
        // has no effect in the Editor.
        UpdateHighscore(quizManager.currentQuizName, quizManager.score);
        Application.Quit(); 
    }

    public void HideUI()
    {
        contentSelectorUI.SetActive(false);
        quizTypeSelectorUI.SetActive(false);
        inputTextUI.SetActive(false);
        flashcardUI.SetActive(false);
        // Also hides the answer panel, so changing screens clears any shown result.
        answerObject.SetActive(false);
    }

    public void ShowQuizSelector()
    {
        HideUI();
        contentSelectorUI.SetActive(true);
    }
    public void ShowQuizTypeSelector()
    {
        HideUI();
        quizTypeSelectorUI.SetActive(true);  
    }

    public void ShowFlashcards()
    {
        HideUI();
        flashcardUI.SetActive(true);

    }
    public void ShowInputQuizType()
    {
        HideUI();
        
        inputTextUI.SetActive(true);
    }

    public void UpdateInputQuestion(string text)
    {
        inputTextQuestion.text = text;
    }

    public void UpdateFlashcardText(string text)
    {
        flashcardText.text = text;
    }
    
    public void UpdateFlashcardCountText(string text)
    {
        flashcardCountText.text = text;
    }

    public void UpdateInputFieldText(string text)
    {
        inputTextInputField.text = text;
        // Refocuses the field so the player can type the next answer without clicking.
        inputTextInputField.ActivateInputField();
        inputTextInputField.Select();
    }


    public void ShowAnswer(Correctness correctness, string answer, string correctAnswer)
    {
        // Skip is hidden while a result is shown; HideAnswer brings it back.
        skipButton.SetActive(false);
        switch (correctness)
        {
            case Correctness.correct:
                // The header is the enum name, e.g. "correct".
                correctnessText.text = correctness.ToString();
                answerImage.color = Color.green;

                answerText.text = "Your answer: " + answer;
                correctAnswerText.text = "Correct answer: " + correctAnswer;
                break;
            case Correctness.skipped:
                correctnessText.text = correctness.ToString();
                answerImage.color = Color.gray;

                answerText.text = "Your answer: " + answer;
                correctAnswerText.text = "Correct answer: " + correctAnswer;
                break;
            case Correctness.wrong:
                correctnessText.text = correctness.ToString();
                answerImage.color = Color.red;

                answerText.text = "Your answer: " + answer;
                correctAnswerText.text = "Correct answer: " + correctAnswer;
                break;

            default:
                break;
        }

        answerObject.SetActive(true);

    }

    public void HideAnswer()
    {
        skipButton.SetActive(true);
        answerObject.SetActive(false);
    }

    public bool isAnswerVisible()
    {
        if (answerObject.activeSelf)
        {
            return true;
        }
        return false;
    }

    public void UpdateScore(int score)
    {
        scoreText.text = "Score: " + score.ToString();
        Debug.Log("score text updated");
    }

    public void UpdateHighscore(string quizName, int highscore = 0)
    {
        // GetInt returns 0 for a missing key, so the first positive score is saved, and equal or
        // lower scores keep the stored value: with 3 stored, a score of 5 saves 5, while 2 shows
        // 3.
        if (highscore > PlayerPrefs.GetInt(quizName + "highscore"))
        {
            highscoreText.text = "Highscore: " + highscore.ToString();
            Debug.Log("highscore text updated: " + highscore);
            PlayerPrefs.SetInt(quizName + "highscore", highscore);
        }
        else
        {
            highscoreText.text = "Highscore: " + PlayerPrefs.GetInt(quizName + "highscore").ToString();
        }
    }

}
