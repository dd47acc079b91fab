/*
 * Enumerations for quiz category and for the two quiz play modes.
 */
using UnityEngine;

public enum QuizCategory { TextQuiz, ImageQuiz, ImagePointer };
[System.Serializable]
public enum TypeOfQuiz { flashcards, inputText };
