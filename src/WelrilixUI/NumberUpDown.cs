using System.Windows.Forms;

namespace CydeTec.WelrilixUI
{
    /// <summary>
    /// A NumericUpDown that takes every typed key under Mono. Mono's box waits for a text change
    /// of its own after it writes its text, and when that text was already shown (a box made at 0,
    /// or a typed value that has just been taken) the next typed key was taken for that change.
    /// </summary>
    public class NumberUpDown : NumericUpDown
    {
        protected override void UpdateEditText()
        {
            base.UpdateEditText();
            ChangingText = false;
        }
    }
}
