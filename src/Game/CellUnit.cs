/*
 * Drives one letter cell of a word grid, switching between three background images, a focus frame
 * and text colors to show blank, filled, correct, wrong and solved states. Awake looks up the
 * child widgets, and Init then fills the cell from a WordData. A click on the bgImg1 button either
 * asks listeners on GameEvents.uiEvent to focus the cell or asks them to take back the letter it
 * holds. The cell clears its own data only after that listener reports success. Success and error
 * feedback are DOTween tweens and a coroutine that act on the cell's own transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game
{
    public class CellUnit:LivingObj
    {
        /// <summary>
        /// Frame shown while the cell is the input target; it starts hidden and is toggled by
        /// setFocus, setWordZoneState and reset.
        /// </summary>
        Image _focusImg = null;
        /// <summary>
        /// Background shown for cells whose state is Correct in Init, and for every cell after
        /// reset outside editorScene.
        /// </summary>
        Image _bgImg0 = null;
        /// <summary>
        /// Background for cells that are not Correct; it also carries the Button that routes clicks
        /// to onClickBgImg.
        /// </summary>
        Image _bgImg1 = null;
        /// <summary>
        /// Background used by setSuccessState and setWordZoneState; Init never touches it.
        /// </summary>
        Image _bgImg2 = null;
        Text _wordText = null;
        /// <summary>
        /// Captured once in Awake so reset and cancelAnswer can undo the red set by setErrorState
        /// and the white set by setSuccessState.
        /// </summary>
        Color _originTxtColor;

        /// <summary>
        /// Looks up a child by a path relative to this transform. If the child is missing it logs
        /// the path as a warning and returns null; if the child exists but lacks a T, it also
        /// returns null.
        /// </summary>
        protected T RegistCompent<T>(string path) where T : Component
        {
            T res = null;
            if (transform != null) 
            {
                Transform child = transform.Find(path);
                if (child == null)
                {
                    Debug.LogWarning(path);
                    return res;
                }
                res = child.GetComponent<T>();
            }
            return res;
        }

        /// <summary>
        /// Attaches a listener that plays the "button" sound before calling onClick with the
        /// child's name. It returns null, with no listener added, when the child or its Button is
        /// missing.
        /// </summary>
        protected Button RegistBtnAndClick(string path, Action<string> onClick)
        {
            Button button = null;
            if (transform != null)
            {
                Transform child = transform.Find(path);
                if (child == null)
                {
                    Debug.LogWarning(path);
                    return button;
                }
                button = child.GetComponent<Button>();
                if (button != null)
                {
                    button.onClick.AddListener(() => {
                        SoundMgr.Inst.PlaySound("button");
                        onClick(child.name);
                    });
                }
            }
            return button;
        }

        /// <summary>
        /// Assumes wordTxt and focusImg exist, because it reads the text color and hides the focus
        /// frame straight away.
        /// </summary>
        void Awake()
        {
            _focusImg = RegistCompent<Image>("focusImg");
            _bgImg0 = RegistCompent<Image>("bgImg0");
            _bgImg1 = RegistCompent<Image>("bgImg1");
            _bgImg2 = RegistCompent<Image>("bgImg2");
            _wordText = RegistCompent<Text>("wordTxt");
            _originTxtColor = _wordText.color;
            _focusImg.gameObject.SetActive(false);
            RegistBtnAndClick("bgImg1",onClickBgImg);
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// Drops the bound data and restores the default look. In editorScene the cell stays
        /// visible as an empty bgImg1 cell; elsewhere it is switched to bgImg0 and the whole
        /// GameObject is deactivated.
        /// </summary>
        public void reset()
        {
            _data = null;
            _wordText.text = "";
            _wordText.color = _originTxtColor;
            _focusImg.gameObject.SetActive (false);
            _bgImg0.gameObject.SetActive (false);
            _bgImg1.gameObject.SetActive (true);
            _bgImg2.gameObject.SetActive (false);
            string currScene = SceneMgr.Inst.CurAcitveSceneName;
            if (currScene == "editorScene")
            {
                _bgImg0.gameObject.SetActive (false);
                _bgImg1.gameObject.SetActive (true);
                return;
            }
            _bgImg0.gameObject.SetActive (true);
            _bgImg1.gameObject.SetActive (false);
            gameObject.SetActive (false);
        }

        /// <summary>
        /// Clears the letter and shows the not-correct background, but keeps _data and the focus
        /// frame as they are.
        /// </summary>
        public void setBlank()
        {
            _wordText.text = "";
            _bgImg0.gameObject.SetActive (false);
            _bgImg1.gameObject.SetActive (true);
            _bgImg2.gameObject.SetActive (false);
        }

        public void setEmptyText()
        {
            _wordText.text = "";
        }

        public void setWordZoneState(Boolean flag)
        {
            _wordText.text = "";
            _bgImg2.gameObject.SetActive (true);
            _focusImg.gameObject.SetActive (true);
        }

        private WordData _data;
        /// <summary>
        /// The displayed text is the word itself, unless the state is Blank (which shows empty
        /// text) or fillWord holds text (which then wins). For example, word "A" with fillWord "B"
        /// in a non-Blank state shows "B" over bgImg1, or over bgImg0 if the state is Correct.
        /// </summary>
        public void Init(WordData wordData)
        {
            _wordText.text = wordData.word;
            bool notCorrect = wordData.state != (int)CellState.Correct;
            if (wordData.state == (int)CellState.Blank)
            {
                _wordText.text = "";
            }
            else if (wordData.fillWord != null && wordData.fillWord != "")
            {
                _wordText.text = wordData.fillWord;
            }
            _bgImg0.gameObject.SetActive (!notCorrect);
            _bgImg1.gameObject.SetActive (notCorrect);
            _data = wordData;
        }

        public WordData getData()
        {
            return _data;
        }

        /// <summary>
        /// Returns -1 when no WordData is bound, that is before Init or after reset.
        /// </summary>
        public int getState()
        {
            if (_data == null)
                return -1;
            return _data.state;
        }
        public void setFocus(Boolean focus)
        {
            _focusImg.gameObject.SetActive (focus);
            // Focusing during the guide pauses it and reports guide_step2. This happens only while
            // UIGuide is visible and the player is on guide step 2; unfocusing only hides the
            // frame.
            if (focus && Global.gPlayerData.getIsGuide())
            {
                if (PageMgr.isPageVisible<UIGuide>())
                {
                    if (Global.gPlayerData.getIsGuideSetp(2))
                    {
                        GuideMgr.Inst.pauseGuide();

                        ThirdPartEventTool.TD_NormalEvent(ThirdPartEventType.guide_step2);
                    }
                }
            }
        }

        /// <summary>
        /// Fills only an empty cell: it returns false and leaves the text alone if a letter is
        /// already shown. It changes only the text, not _data.
        /// </summary>
        public Boolean setAnswer(string word)
        {
            if (_wordText.text != "")
                return false;
            _wordText.text = word;
            Boolean res = _data != null && _data.word == word;
            return true;
        }

        /// <summary>
        /// First makes this cell the focus target, then hands it to the restoreAnswerCellWithCell
        /// listener. Only when that listener calls back with true does the cell reset its data to
        /// Blank, clear its text and color, and run cb. _data must be set by then. showAction is
        /// passed through to the listener unchanged.
        /// </summary>
        public void cancelAnswer(Action cb = null, Boolean showAction = true)
        {
            GameEvents.uiEvent.setWordCellFocus.Invoke(this);            
            GameEvents.uiEvent.restoreAnswerCellWithCell.Invoke(this, (result) =>
            {
                if (result)
                {
                    _data.state = (int)CellState.Blank;
                    _data.fillWord = "";
                    _wordText.text = "";
                    _wordText.color = _originTxtColor;
                    if (cb != null)
                    {
                        cb();
                    }
                }
            },showAction);
        }

        /// <summary>
        /// A cell with no data or in SetWordError counts as passing. Otherwise the shown text must
        /// equal the word exactly, so "a" against "A" fails.
        /// </summary>
        public Boolean checkAnswer()
        {
            if(_data==null || _data.state == (int)CellState.SetWordError)
            {
                return true;
            }
            return _wordText.text == _data.word;
        }

        public Text getText()
        {
            return _wordText;
        }

        /// <summary>
        /// Turns the text red only for SetWordError and SetWordMiss, and requires _data to be set.
        /// </summary>
        public void setErrorState()
        {
            if (_data.state == (int)CellState.SetWordError || _data.state == (int)CellState.SetWordMiss)
            {
                _wordText.color = Color.red;
            }
        }

        public void errorAnimation()
        {
            setErrorState();
            playMoveAction();
        }

        public void setSuccessState()
        {
            _bgImg0.gameObject.SetActive(false);
            _bgImg1.gameObject.SetActive(false);
            _bgImg2.gameObject.SetActive(true);
            _wordText.color = Color.white;
        }

        IEnumerator _successAnimation(float time,Action callback = null)
        {
            yield return new WaitForSeconds(time);
            playScaleAction(callback);
        }

        /// <summary>
        /// Staggers the pop per cell: with index_ 3 the scale tween starts after three
        /// UnitAnimateInterval steps. The solved look is applied at once. StartCoroutine needs this
        /// GameObject to be active.
        /// </summary>
        public void successAnimation(int index_,Action callback = null)
        {
            setSuccessState();
            float time = GameDefine.UnitAnimateInterval * index_;
            StartCoroutine(_successAnimation(time,callback));
        }

        /// <summary>
        /// Tweens a local vector from zero up to 1.2 and then back to 1, each over one
        /// UnitAnimateInterval, copying it into localScale on every update. The cell therefore pops
        /// from nothing, and callback runs after both halves finish.
        /// </summary>
        public void playScaleAction(Action callback = null)
        {
            float time = GameDefine.UnitAnimateInterval;
            Vector3 p2=Vector3.zero;
            Tweener to1 = DOTween.To(()=>p2,x=>p2=x,new Vector3(1.2f,1.2f,1),time);
            to1.OnUpdate(()=> {
                gameObject.transform.localScale = p2;
            });
            to1.OnComplete(()=> {
                Tweener to2 = DOTween.To(()=>p2,x=>p2=x,Vector3.one,time);
                to2.OnUpdate(()=> {
                    gameObject.transform.localScale = p2;
                });
                to2.OnComplete(()=> {
                    if(callback != null)
                        callback();
                });
            });
        }

        /// <summary>
        /// Shakes the cell 5 units right, then 5 units left of its start, then back, each step
        /// taking 0.05 s, for 0.15 s in all. While shaking, z is held at 1; the final step restores
        /// the saved position, z included.
        /// </summary>
        public void playMoveAction()
        {
            float time = 0.05f;
            Vector3 p0=transform.localPosition;
            Vector3 p2 = p0;
            Tweener to1 = DOTween.To(()=>p2,x=>p2=x,new Vector3(p0.x+5,p0.y,1),time);
            to1.OnUpdate(()=> {
                transform.localPosition = p2;
            });
            to1.OnComplete(()=> {
                Tweener to2 = DOTween.To(()=>p2,x=>p2=x,new Vector3(p0.x-5,p0.y,1),time);
                to2.OnUpdate(()=> {
                    transform.localPosition = p2;
                });
                to2.OnComplete(()=> {
                    Tweener to3 = DOTween.To(()=>p2,x=>p2=x,p0,time);
                    to3.OnUpdate(()=> {
                        transform.localPosition = p2;
                    });
                    to3.OnComplete(()=> {});
                });
            });
        }

        void onClickBgImg(string btnName)
        {
            string currScene = SceneMgr.Inst.CurAcitveSceneName;
            // In editorScene any click just selects the cell, whatever its data.
            if (currScene == "editorScene")
            {
                GameEvents.uiEvent.setWordCellFocus.Invoke(this);
                return;
            }

            // Correct and Blank2 cells, and cells with no data, ignore clicks and give no haptic
            // feedback.
            if(_data == null || _data.state == (int)CellState.Correct || _data.state == (int)CellState.Blank2)
            {
                return;
            }

            // An empty cell asks to be focused; a filled one gives its letter back through
            // cancelAnswer with the animation on.
            if (_wordText.text == "")
            {
                GameEvents.uiEvent.setWordCellFocus.Invoke(this);               
            }
            else
            {
                cancelAnswer(null ,true);
            }
            ShakePhone.ShakeLight();
        }
    }
}
