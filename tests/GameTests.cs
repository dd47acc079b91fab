/*
 * Runs the console player end to end through Program.Play with a two-quiz JSON file and compares
 * the printed lines. Each test points PlayerPrefs at a file path of its own, and each Play call
 * writes the quizzes to a fresh temporary file, so highscores start at zero unless one test plays
 * twice. Play returns output lines, not screens: a screen with two active panels spans two lines.
 * Slicing with [2..] drops the start screen and the screen printed after select.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// The keys must match the deserialized member names in case; Maths accepts two answers, 4 and
    /// four.
    /// </summary>
    const string Quizzes = """
        [
            { "Name": "Capitals", "quizText": { "questions": [
                { "question": "France?", "answers": ["Paris"] },
                { "question": "Italy?", "answers": ["Rome"] }
            ] } },
            { "Name": "Maths", "quizText": { "questions": [ { "question": "2 + 2?", "answers": ["4", "four"] } ] } }
        ]
        """;

    // Each test keeps its PlayerPrefs in a file of its own, apart from the user's.
    public GameTests()
    {
        // GetTempFileName creates an empty file, and deleting it leaves an unused path, so
        // PlayerPrefs finds no file and starts from an empty dictionary instead of trying to parse
        // empty text.
        PlayerPrefs.file = Path.GetTempFileName();
        File.Delete(PlayerPrefs.file);
    }

    // Plays the commands as a user types them; returns the lines the player printed.
    static string[] Play(params string[] commands)
    {
        string quizFile = Path.GetTempFileName();
        File.WriteAllText(quizFile, Quizzes);
        StringWriter output = new StringWriter();
        Program.Play(quizFile, new StringReader(string.Join("\n", commands)), output);
        File.Delete(quizFile);
        // The last WriteLine ends the output with a newline, so Split leaves a trailing empty
        // element, which [..^1] drops.
        return output.ToString().Split('\n')[..^1];
    }

    [Fact]
    public void StartListsTheQuizzes()
    {
        Assert.Equal(new[] { "Quizzes: Capitals, Maths" }, Play());
    }

    [Fact]
    public void ChoosingAQuizAndGoingBack()
    {
        // An unknown quiz name leaves the list on screen, so the first two lines match.
        Assert.Equal(new[]
        {
            "Quizzes: Capitals, Maths",
            "Quizzes: Capitals, Maths",
            "Maths: 0 flashcards, 1 typed answers",
            "1 / 1  2 + 2?",
            "Maths: 0 flashcards, 1 typed answers",
            "Quizzes: Capitals, Maths",
        }, Play("select Nope", "select Maths", "mode 0", "back", "menu"));
    }

    [Fact]
    public void FlashcardsFlipAndStopAtBothEnds()
    {
        // Traced: continue flips France? to Paris and back, next on the last card and previous on
        // the first card leave the count where it is.
        Assert.Equal(new[]
        {
            "1 / 2  France?",
            "1 / 2  Paris",
            "1 / 2  France?",
            "2 / 2  Italy?",
            "2 / 2  Italy?",
            "1 / 2  France?",
            "1 / 2  France?",
        }, Play("select Capitals", "mode 0", "continue", "continue", "next", "next", "previous", "previous")[2..]);
    }

    [Fact]
    public void TypedAnswersAreScored()
    {
        // Traced: each first continue prints two lines, the scored input panel and the answer
        // panel; the next continue shows the input panel alone with the field cleared; a wrong
        // answer takes the score from 1 to 0 while the highscore stays 1.
        Assert.Equal(new[]
        {
            "2 + 2?  Score: 0  Highscore: 0  > ",
            "2 + 2?  Score: 0  Highscore: 0  > 4",
            "2 + 2?  Score: 1  Highscore: 1  > 4",
            "correct (green)  Your answer: 4  Correct answer: 4",
            "2 + 2?  Score: 1  Highscore: 1  > ",
            "2 + 2?  Score: 1  Highscore: 1  > 5",
            "2 + 2?  Score: 0  Highscore: 1  > 5",
            "wrong (red)  Your answer: 5  Correct answer: 4",
            "2 + 2?  Score: 0  Highscore: 1  > ",
            "2 + 2?  Score: 0  Highscore: 1  > four",
            "2 + 2?  Score: 1  Highscore: 1  > four",
            "correct (green)  Your answer: four  Correct answer: four",
            "2 + 2?  Score: 1  Highscore: 1  > ",
            "2 + 2?  Score: 1  Highscore: 1  > ",
            "skipped (gray)  Your answer:   Correct answer: 4",
        }, Play("select Maths", "mode 1", "write 4", "continue", "continue", "write 5", "continue", "continue", "write four", "continue", "continue", "skip")[2..]);
    }

    [Fact]
    public void EachQuizKeepsItsHighscoreAcrossGames()
    {
        Play("select Maths", "mode 1", "write 4", "continue");
        // The second game reads the highscore of 1 saved by the first; Capitals keeps a separate
        // key, so it shows 0.
        string[] screens = Play("select Maths", "mode 1", "menu", "select Capitals", "mode 1");
        Assert.Equal("2 + 2?  Score: 0  Highscore: 1  > ", screens[2]);
        Assert.Contains("Score: 0  Highscore: 0", screens[5]);
    }

    [Fact]
    public void ExitKeepsTheHighscoreAndEndsTheGame()
    {
        // Exit ends the loop, so menu is never run; the highscore is read back under the quiz name
        // followed by highscore.
        string[] screens = Play("select Maths", "mode 1", "write 4", "continue", "exit", "menu");
        Assert.Equal("2 + 2?  Score: 1  Highscore: 1  > 4", screens[^2]);
        Assert.Equal(1, PlayerPrefs.GetInt("Mathshighscore"));
    }
}
