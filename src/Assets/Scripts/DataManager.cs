/*
 * Holds quiz sets set up in the Inspector, each a name plus questions with their accepted answers.
 * On Awake it indexes them by name into the quizzes dictionary, which QuizManager looks up when
 * the player picks a quiz.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

[System.Serializable]
public struct Question
{
    public string question;
    public string[] answers;
}

[System.Serializable]
public class Quiz
{
    public Question[] questions;

    int categoryID;
    public QuizCategory GetQuizCategory()
    {
        return (QuizCategory)categoryID;
    }

}

[System.Serializable]
public struct Quizzes
{
    public string Name;
    public Quiz quizText;
}

public class DataManager : MonoBehaviour
{
    [SerializeField] public List<Quizzes> quizList;
    public Dictionary<string, Quiz> quizzes = new Dictionary<string, Quiz>();

    private void Awake()
    {
        foreach (Quizzes f in quizList)
        {
            // Dictionary.Add throws on a repeated key, so each entry in quizList needs a distinct
            // Name.
            quizzes.Add(f.Name,f.quizText);
        }
    }

    public void MakeQuizzes()
    {
    }


}
