/*
 * Binds a level-info label from the "world" package and drives its text: a name, a health bar
 * whose mask width follows a percentage, and two countdown modes that share _endTime. OnlyEndTime
 * writes the formatted remaining time into the no-blood name field once per second through a
 * FairyGUI timer. EndTime starts a looping DOTween sequence that swaps the bar's title between
 * remaining time and percentage. Dispose stops both before the children are released.
 */
using FairyGUI;
using FairyGUI.Utils;
using DG.Tweening;
using manager;

namespace UI.world
{
	public class UILevelInfo : GComponent
	{
		public Controller side;
		public Controller bloodState;
		public UIMonsterBlood blood;
		public GTextField nameTxtWithBlood;
		public GGroup nameGroup;
		public GGraph nameTxtBg;
		public GTextField nameTxtNoBlood;
		public GTextField level;
		public GGroup levelGroup;
		public const string URL = "ui://i60idwkieucj12";

		public static UILevelInfo CreateInstance()
		{
			UIManager.Inst.AddPackage(typeof(UILevelInfo).Namespace);
			return (UILevelInfo)UIPackage.CreateObject("world", "LevelInfo");
		}

		public override void ConstructFromXML(XML xml)
		{
			base.ConstructFromXML(xml);

			side = GetControllerAt(0);
			bloodState = GetControllerAt(1);
			blood = (UIMonsterBlood)GetChildAt(0);
			nameTxtWithBlood = (GTextField)GetChildAt(2);
			nameGroup = (GGroup)GetChildAt(3);
			nameTxtBg = (GGraph)GetChildAt(4);
			nameTxtNoBlood = (GTextField)GetChildAt(5);
			level = (GTextField)GetChildAt(7);
			levelGroup = (GGroup)GetChildAt(8);
		}

		private string _name = string.Empty;
		public void SetName(string name) {
			_name = name;
			nameTxtWithBlood.text = name;
			nameTxtNoBlood.text = name;
		}
		private string _blood;
		/// <summary>
		/// E.g. blood 37.5 on a 200-wide bar sets the title to "37.50%" and the mask width to 75;
		/// the formatted string is kept so the tween can show it again later.
		/// </summary>
		public void SetBlood(float blood) {
			_blood = blood.ToString("F2");
			this.blood.title.text = _blood + "%";
			this.blood.hp.maskArea.width = this.blood.hp.width * blood/100f;
		}
		private int _endTime;
		public int OnlyEndTime {
			get {
				return _endTime;
			}
			set {
				_endTime = value;
				nameTxtBg.visible = true;
				// Shown at once, then refreshed every second until the time has passed. After
				// that, the label keeps its last text.
				_setOnlyLeftTime(null);
				Timers.inst.Add(1, 0, _setOnlyLeftTime);
			}
		}

		public int EndTime {
			get {
				return _endTime;
			}
			set {
				_endTime = value;
				// Only a positive value starts the tween, and isTweening keeps later sets from
				// building a second sequence, so a new end time is just read by the running loop.
				if (_endTime > 0) {
					TweenEffect();
				}
			}
		}

		private void _setOnlyLeftTime(object param) {
			int leftTime = _endTime - GameUtils.NowUTC();
			if (leftTime >= 0) {
				string timeStr = GameUtils.FormatLeftTime(leftTime);
				nameTxtNoBlood.text = timeStr;
			} else {
				Timers.inst.Remove(_setOnlyLeftTime);
			}
		}

		bool isTweening = false;
		Sequence _sequence;
		private void TweenEffect() {
			if (!isTweening) {
				isTweening = true;
				_sequence = DOTween.Sequence();
				// _textChange starts false, so the first pass shows the percentage and the next
				// the remaining time; alpha is reset to 1 each pass because the previous pass
				// faded it out.
				_sequence.AppendCallback(()=>{
					if (_textChange) {
						int leftTime = _endTime - GameUtils.NowUTC();
						string timeStr = GameUtils.FormatLeftTime(leftTime);
						this.blood.title.text = timeStr;
					} else {
						this.blood.title.text = _blood + "%";
					}
					this.blood.title.alpha = 1;
					_textChange = !_textChange;
				});
				// One cycle lasts 4 seconds: 2.5 seconds fully visible, then a 1.5 second fade to
				// transparent, restarted without end.
				_sequence.AppendInterval(2.5f);
				_sequence.Append(this.blood.title.DoTweenFade(0f, 1.5f));
				_sequence.SetLoops(-1, LoopType.Restart);
			}
		}

		bool _textChange;
		public override void Dispose() {
			// The sequence is killed and the timer removed before base.Dispose, so neither
			// callback writes to text fields that are already disposed.
			if (_sequence != null) {
				_sequence.Kill(true);
			}
			Timers.inst.Remove(_setOnlyLeftTime);
			base.Dispose();
		}
	}
}
