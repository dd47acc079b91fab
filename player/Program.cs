// Does the Unity engine's part for the game's scripts, since no scene is written: builds the scene's
// objects, loads the quizzes, sends Awake and Start, turns typed commands into the Input System's
// messages and the buttons' calls, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
    /// <summary>
    /// Instance members of any access, since UIManager's scene fields and the scripts' message
    /// methods such as Awake may be private.
    /// </summary>
    const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    const string Help = "commands: select NAME, mode N (0 flashcards, 1 typed answers), write TEXT, continue, next, previous, skip, back, menu, exit";

    /// <summary>
    /// Keyed by UIManager field name and holding the very object put in that field, so Screen reads
    /// panels and texts back by name.
    /// </summary>
    readonly Dictionary<string, object> scene = new Dictionary<string, object>();
    readonly DataManager data;
    readonly UIManager ui;
    readonly QuizManager quiz;

    Program(string quizFile)
    {
        GameObject gameObject = new GameObject();
        data = gameObject.AddComponent<DataManager>();
        ui = gameObject.AddComponent<UIManager>();
        quiz = gameObject.AddComponent<QuizManager>();

        // Each public or [SerializeField] field of UIManager gets a new object of its declared
        // type in place of the reference a scene would assign, so the type needs a parameterless
        // constructor.
        foreach (FieldInfo field in typeof(UIManager).GetFields(Members))
        {
            if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
            {
                scene[field.Name] = Activator.CreateInstance(field.FieldType);
                field.SetValue(ui, scene[field.Name]);
            }
        }
        ((GameObject)scene["flashcard"]).AddComponent<TMP_Text>();
        // IncludeFields lets System.Text.Json fill public fields, which it skips by default; JSON
        // names must match member names in case.
        data.quizList = JsonSerializer.Deserialize<List<Quizzes>>(File.ReadAllText(quizFile), new JsonSerializerOptions { IncludeFields = true });

        // Awake reaches all three components before any of them gets Start, as in Unity.
        Send("Awake");
        Send("Start");
    }

    public static void Main(string[] args)
    {
        Play(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "quizzes.json"), Console.In, Console.Out);
    }

    public static void Play(string quizFile, TextReader input, TextWriter output)
    {
        Program game = new Program(quizFile);
        bool quit = false;
        // Exit raises this event, so the loop stops after printing exit's own screen and before
        // reading another command.
        Application.quitting += () => quit = true;
        output.WriteLine(game.Screen());
        string line;
        while (!quit && (line = input.ReadLine()) != null)
        {
            output.WriteLine(game.Run(line));
        }
    }

    // Calls the method of that name on each component that has one, as the engine and PlayerInput do.
    void Send(string message)
    {
        foreach (object component in new object[] { data, ui, quiz })
        {
            // A component without the method is skipped; DoNotWrapExceptions lets an exception
            // from inside come out as itself, so Run logs its own message rather than a
            // TargetInvocationException's.
            component.GetType().GetMethod(message, Members)?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    string Run(string line)
    {
        // Splits at the first space only: "write four five" gives the argument "four five", and a
        // bare "next" gives an empty one.
        string[] words = line.Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        try
        {
            switch (words[0])
            {
                case "select": quiz.SelectQuiz(argument); break;
                // A non-number such as "mode x" makes int.Parse throw; the catch below logs it and
                // the screen is printed with nothing changed.
                case "mode": quiz.SelectTypeOfQuiz(int.Parse(argument)); break;
                case "write": ui.inputTextInputField.text = argument; break;
                // These go to every component that has the method, as PlayerInput's messages
                // would.
                case "continue": Send("OnContinue"); break;
                case "next": Send("OnNext"); break;
                case "previous": Send("OnPrevious"); break;
                case "skip": quiz.CheckAnswer(true); break;
                case "back": quiz.ReturnToSelectTypeOfQuiz(); break;
                case "menu": quiz.ReturnToSelectContent(); break;
                case "exit": ui.ExitGame(); break;
                default: return Help;
            }
        }
        catch (Exception e)
        {
            // Errors go to standard error through Debug.Log, so the output keeps only screens, and
            // a screen is still returned.
            Debug.Log(e.Message);
        }
        return Screen();
    }

    bool Active(string name)
    {
        return ((GameObject)scene[name]).activeSelf;
    }

    string Text(string name)
    {
        return ((TMP_Text)scene[name]).text;
    }

    // One line for each active panel, as they would be seen.
    string Screen()
    {
        List<string> lines = new List<string>();
        if (Active("contentSelectorUI"))
        {
            lines.Add("Quizzes: " + string.Join(", ", data.quizzes.Keys));
        }
        if (Active("quizTypeSelectorUI"))
        {
            lines.Add(quiz.currentQuizName + ": 0 flashcards, 1 typed answers");
        }
        if (Active("flashcardUI"))
        {
            lines.Add(Text("flashcardCountText") + "  " + ui.flashcardText.text);
        }
        if (Active("inputTextUI"))
        {
            lines.Add(Text("inputTextQuestion") + "  " + Text("scoreText") + "  " + Text("highscoreText") + "  > " + ui.inputTextInputField.text);
        }
        if (Active("answerObject"))
        {
            // The Image's colour prints as its name, such as green, through the stub Color.
            lines.Add(Text("correctnessText") + " (" + ((Image)scene["answerImage"]).color + ")  " + Text("answerText") + "  " + Text("correctAnswerText"));
        }
        return string.Join("\n", lines);
    }
}
