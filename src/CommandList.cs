/*
 * Holds one menu entry: its text and whether Map.KeyDown currently has it opened.
 */
using System.Windows.Forms;
using System.Drawing.Text;

internal class CommandList
{
	public string Word;
	public bool Choose;

	public CommandList(string word,bool choose)
	{
		Word = word;
		Choose = choose;
	}
}
