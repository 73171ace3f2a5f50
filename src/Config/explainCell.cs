/*
 * Immutable record of one idiom entry: the idiom, its pinyin, its source story and a description,
 * all set once in the constructor.
 */
namespace Config
{
	public class explainCell
	{
		public readonly string idiom;//成语
	
		public readonly string pinyin;//拼音
	
		public readonly string story;//典故
	
		public readonly string desc;//描述
	

		public explainCell(string idiom,string pinyin,string story,string desc)
		{
			this.idiom = idiom;
			this.pinyin = pinyin;
			this.story = story;
			this.desc = desc;
		}
	}
}
