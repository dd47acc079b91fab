// Stand-in for Unity's TextMeshPro: only the members that the game's scripts call.
namespace TMPro
{
    public class TMP_Text
    {
        public string text;
    }

    public class TMP_InputField
    {
        public string text;

        // Focus has no meaning on a console: typed text arrives through the player's `write`.
        public void ActivateInputField()
        {
        }

        /// <summary>
        /// Does nothing; TextMeshPro's selects the field.
        /// </summary>
        public void Select()
        {
        }
    }
}
