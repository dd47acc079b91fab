/*
 * Runs one quiz session between DataManager's data and UIManager's screens. Start gets the sibling
 * components and shows the quiz picker. SelectQuiz must run before SelectTypeOfQuiz, because
 * StartQuiz and NewQuestion index into currentQuiz. Flashcard mode steps currentQuestionID forward
 * and back in order. Input mode picks questions at random, and CheckAnswer compares the typed text
 * with the accepted answers, keeping a streak score that resets on a wrong answer. OnContinue,
 * OnNext and OnPrevious branch on the chosen type.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class QuizManager : MonoBehaviour
{
    Keyboard keyboard = Keyboard.current;

    public Quiz currentQuiz;
    public string currentQuizName;
    public TypeOfQuiz type;

    DataManager data;
    UIManager uiManager;

    /// <summary>
    /// -1 means no card is shown yet; the first flashcard NewQuestion raises it to 0.
    /// </summary>
    int currentQuestionID = -1;
    public int score;

    void Start()
    {
        uiManager = GetComponent<UIManager>();
        data = GetComponent<DataManager>();

        uiManager.ShowQuizSelector();
    }

    /// <summary>
    /// In flashcard mode this flips the card; in input mode it checks the typed answer, or moves on
    /// if the result is already shown.
    /// </summary>
    void OnContinue()
    {
        switch (type)
        {
            case TypeOfQuiz.flashcards:
                FlipCard();
                break;
            case TypeOfQuiz.inputText:
                CheckAnswer();
                break; 
        }
    }

    /// <summary>
    /// Only flashcard mode advances here; input mode ignores it.
    /// </summary>
    void OnNext()
    {
        switch (type)
        {
            case TypeOfQuiz.flashcards:
                NewQuestion();
        break; 
        }
        
    }
    public void OnPrevious()
    {
        switch (type)
        {
            case TypeOfQuiz.flashcards:

                // Stays on the first card, but the count is still refreshed.
                if (currentQuestionID > 0)
                {
                    currentQuestionID--;
                    uiManager.UpdateFlashcardText(currentQuiz.questions[currentQuestionID].question);
                }
                UpdateFlashcardCount();
        break; 
        }
    }

    public void SelectQuiz(string quizName)
    {
        currentQuizName = quizName;
        // The indexer throws KeyNotFoundException if quizName was not added in DataManager.Awake.
        currentQuiz = data.quizzes[quizName];
        uiManager.ShowQuizTypeSelector();
    }
    
    public void SelectTypeOfQuiz(int id)
    {
        // id follows TypeOfQuiz order: 0 is flashcards and 1 is inputText.
        type = (TypeOfQuiz)id;
        StartQuiz();
    }
    
    void StartQuiz()
    {
        switch (type)
        {
            case TypeOfQuiz.flashcards:
                uiManager.ShowFlashcards();
                // Reset to -1 so the NewQuestion call below lands on question 0.
                currentQuestionID = -1;
                break;
            case TypeOfQuiz.inputText:
                score = 0;
                // No score is passed, so the default 0 never beats the stored value and the label
                // just shows the saved highscore.
                uiManager.UpdateHighscore(currentQuizName);
                uiManager.UpdateScore(score);
                uiManager.ShowInputQuizType(); 
                break;
        }
        NewQuestion();
    }

    public void NewQuestion()
    {
        uiManager.HideAnswer();
        switch (type)
        {
            case TypeOfQuiz.flashcards:
                // Stops at the last card: with 5 questions the ID stays at 4 and the count reads
                // "5 / 5".
                if (currentQuestionID < currentQuiz.questions.Length - 1)
                {
                    currentQuestionID++;
                    uiManager.UpdateFlashcardText(currentQuiz.questions[currentQuestionID].question);
                }
                UpdateFlashcardCount();
                break;
            case TypeOfQuiz.inputText:
                uiManager.UpdateInputFieldText("");
                // The int overload of Random.Range excludes the max, so this gives 0 to Length-1,
                // and a question can repeat.
                currentQuestionID = Random.Range(0, currentQuiz.questions.Length);
                uiManager.UpdateInputQuestion(currentQuiz.questions[currentQuestionID].question);
                break; 
        }
    }

    public void CheckAnswer(bool isSkipped = false)
    {
        if (uiManager.isAnswerVisible()) //if awnser is already visible, open new question and return
        {
            NewQuestion();
            return;
        }


        if (type == TypeOfQuiz.inputText)
        {
            string playerAnswer =uiManager.inputTextInputField.text;

            // Skipping reveals the first accepted answer and leaves score and highscore unchanged.
            if (isSkipped)
            {
                uiManager.ShowAnswer(Correctness.skipped, uiManager.inputTextInputField.text, currentQuiz.questions[currentQuestionID].answers[0]);
                return;
            }
            else
            {
                bool correct = false;
                // Exact, case-sensitive match against each accepted answer; the first match
                // scores, saves the highscore and returns early.
                foreach (string currAnswer in currentQuiz.questions[currentQuestionID].answers)
                {
                    if (playerAnswer == currAnswer)
                    {
                        score++;
                        Debug.Log("Score increased");
                        uiManager.ShowAnswer(Correctness.correct, uiManager.inputTextInputField.text, currAnswer);

                        correct = true;
                        uiManager.UpdateScore(score);

                        uiManager.UpdateHighscore(currentQuizName,score);
                        return;
                    }
                }
                if (!correct)
                {
                    // A wrong answer ends the streak.
                    score = 0;
                    Debug.Log("score = 0");
                    uiManager.ShowAnswer(Correctness.wrong, uiManager.inputTextInputField.text, currentQuiz.questions[currentQuestionID].answers[0]);

                }
                correct = false;
            }

            // Only reached after a wrong answer, so this shows 0 and the highscore check keeps the
            // saved value.
            uiManager.UpdateScore(score);
            uiManager.UpdateHighscore(currentQuizName,score);

        }

    }

    public void FlipCard()
    {
        // The card's side is read from its displayed text: if it shows the question, flip to the
        // first answer, otherwise back to the question.
        if (uiManager.flashcardText.text == currentQuiz.questions[currentQuestionID].question)
        {
            uiManager.UpdateFlashcardText(currentQuiz.questions[currentQuestionID].answers[0]);
        }
        else
        {
            uiManager.UpdateFlashcardText(currentQuiz.questions[currentQuestionID].question);
        }
    }

    void UpdateFlashcardCount()
    {
        // Shows a 1-based position, e.g. ID 2 of 10 questions gives "3 / 10".
        uiManager.UpdateFlashcardCountText((currentQuestionID+1).ToString() + " / " + currentQuiz.questions.Length.ToString());
    }

    public void ReturnToSelectTypeOfQuiz()
    {
        uiManager.ShowQuizTypeSelector();
    }

    public void ReturnToSelectContent()
    {
        uiManager.ShowQuizSelector();
    }

}
