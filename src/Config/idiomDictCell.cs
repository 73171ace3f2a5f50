/*
 * One row holding a single idiom string, set by the constructor and read-only afterwards.
 */
namespace Config
{
	public class idiomDictCell
	{
		public readonly string idiom;//成语

		public idiomDictCell(string idiom)
		{
			this.idiom = idiom;
		}
	}
}
