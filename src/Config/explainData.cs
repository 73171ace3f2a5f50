/*
 * Fills the idiom explanation table of the partial explainConfig class: InitData puts a new
 * dictionary in AllData and adds ten rows keyed "1" to "10". Each row is built from four strings:
 * the idiom, its pinyin, a third string and an explanation.
 */
using System.Collections.Generic;

namespace Config
{
	public partial class explainConfig
	{
		private void InitData()
		{
			// A second call replaces the dictionary and drops any rows added since, and
			// Dictionary.Add throws on a repeated key, so keys must stay unique.
			AllData = new Dictionary<string, explainCell>();
			AllData.Add("1",new explainCell("人山人海","rén shān rén hǎi","","人群如山似海。形容人聚集得非常多。"));
			AllData.Add("2",new explainCell("跋山涉水","bá shān shè shuǐ","","跋山翻过山岭；涉水用脚趟着水渡过大河。翻山越岭，趟水过河。形容走远路的艰苦。"));
			AllData.Add("3",new explainCell("一心一意","yī xīn yī yì","","只有一个心眼儿，没有别的考虑。"));
			AllData.Add("4",new explainCell("一帆风顺","yī fán fēng shùn","","船挂着满帆顺风行驶。比喻非常顺利，没有任何阻碍。"));
			AllData.Add("5",new explainCell("自言自语","zì yán zì yǔ","","自己一个人低声嘀咕。"));
			AllData.Add("6",new explainCell("千言万语","qiān yán wàn yǔ","","形容说得话很多。"));
			AllData.Add("7",new explainCell("百发百中","bǎi fā bǎi zhòng","","形容射箭或打枪准确，每次都命中目标。也比喻做事有充分把握。"));
			AllData.Add("8",new explainCell("百花齐放","bǎi huā qí fàng","","形容百花盛开，丰富多彩。比喻各种不同形式和风格的艺术自由发展。也形容艺术界的繁荣景象。"));
			AllData.Add("9",new explainCell("花言巧语","huā yán qiǎo yǔ","","原指铺张修饰、内容空泛的言语或文辞◇多指用来骗人的虚伪动听的话。"));
			AllData.Add("10",new explainCell("春暖花开","chūn nuǎn huā kāi","","春天气候温暖，百花盛开，景色优美。比喻游览、观赏的大好时机。"));
		}
	}
}
