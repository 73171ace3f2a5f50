using UnityEngine;
using UnityEngine.UI;

namespace Game
{
    /// <summary>
    /// Answer tile of the word puzzle: a tap flies its word into the focused grid cell. A used tile
    /// keeps its word in fillWord and stays hidden until the word is taken back.
    /// </summary>
    public class AnswerCellUnit : LivingObj
    {
        Text _wordText = null;
        WordData _data;

        void Awake()
        {
            _wordText = transform.Find("wordTxt").GetComponent<Text>();
            GetComponent<Button>().onClick.AddListener(doClickFunc);
        }

        public void Init(WordData data)
        {
            _data = data;
            _wordText.text = data.word;
        }

        public WordData getData()
        {
            return _data;
        }

        public void reset()
        {
            _data.fillWord = null;
            setVisible(true);
        }

        public void setVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }

        public bool equalWithWord(string word)
        {
            return _data.fillWord == word;
        }

        /// <summary>
        /// Shows the tile again if it is the used one holding this word.
        /// </summary>
        public bool checkRestore(string word)
        {
            if (_data.fillWord != word)
                return false;
            _data.fillWord = null;
            setVisible(true);
            return true;
        }

        public void doClickFunc()
        {
            int index = GameEvents.uiEvent.getMatrixCurFocusIndex();
            if (index == -1)
                return;
            CellUnit cell = EditorMatrix.Inst.getCellUnit(index % 9, index / 9);
            string word = _data.word;
            if (!cell.setAnswer(word))
                return;
            cell.getData().fillWord = word;
            _data.fillWord = word;
            setVisible(false);
            EditorMatrix.Inst.onAnswerPlaced();
            GameEvents.uiEvent.PlayCellMoveAni(gameObject, cell.gameObject, word, () =>
            {
                EditorMatrix.Inst.checkAnswerWithCell(cell);
            });
        }
    }
}
