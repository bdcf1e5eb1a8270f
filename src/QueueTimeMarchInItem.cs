/*
 * Tracks one march and shows its countdown, progress bar and a rotating label. While the component
 * is enabled it listens for march-change events, adopts the first march it receives, and
 * afterwards only accepts updates for that same march id. Update shows the remaining time and
 * progress, and every 3 seconds switches the name label between the queue-type text and a detail
 * line. Either a state change on the tracked march or reaching the target time closes UI window 0,
 * at most once per enable because bol guards it.
 */
using UnityEngine;

public class QueueTimeMarchInItem : MonoBehaviour {
	public UISlider queueSlider;
	public UILabel labName;
	public UILabel timeLab;

	private QueueTimeType QTimeType = QueueTimeType.QUEUE_NULL;
	private net_pb.PBMarchInfo MarchInfo = new net_pb.PBMarchInfo();
	private int MarchStats;
	private bool bol;
	private bool changebol;
	private float TICKT_TIME;
	private bool iffristin;

	void OnEnable () {
		bol = false;
		changebol = false;
		TICKT_TIME = 0;
		// The first event after enabling is taken whatever march it carries, and sets the march id
		// that later events are compared against.
		iffristin = true;
		queueSlider.value = 0;
		Game.Instance.S2CPlayerMarchChangeEvt += InitPBMarchInfo;
	}

	void OnDisable () {
		Game.Instance.S2CPlayerMarchChangeEvt -= InitPBMarchInfo;
	}

	void Awake () {
		queueSlider.value = 0;
	}

	void Start () {

	}

	/// <summary>
	/// Events for other march ids are ignored. A new state on the tracked march closes the window
	/// and returns before QTimeType is recomputed.
	/// </summary>
	public void InitPBMarchInfo(net_pb.PBMarchInfo MarchInfos) {
		if(iffristin) {
			MarchInfo = MarchInfos;
			MarchStats = MarchInfos.state;
			iffristin = false;
			bol = true;
		} else {
			if(MarchInfo.marchId == MarchInfos.marchId) {
				MarchInfo = MarchInfos;
				if(MarchInfos.state != MarchStats) {
					if(bol) {
						bol = false;
						WorldUIMain.Instance.CloseUIWindow (0);
					}
					return;
				}
			} else {
				return;
			}
		}

		// States outside the listed ones leave QTimeType at its previous value.
		if(MarchInfo.state == 1 || MarchInfo.state == 2 || MarchInfo.state == 3) {
			QTimeType = QueueTimeType.QUEUE_MARING;
		} else if(MarchInfo.state == 5) {
			QTimeType = QueueTimeType.QUEUE_RESOURCE;
		} else if(MarchInfo.state == 6) {
			QTimeType = QueueTimeType.QUEUE_RETURNING;
		} else if(MarchInfo.state == 7 || MarchInfo.state == 11) {
			QTimeType = QueueTimeType.QUEUE_WAR;
		}
	}

	void Update () {
		if(bol) {
			// The remaining time is cut to whole units, so targetTime 120 and curTime 30 pass 90
			// to the formatter.
			timeLab.text = DateTimeExtend.ToSmartTimeFormatString ((int)(MarchInfo.targetTime - MarchInfo.curTime));
			queueSlider.value = MarchInfo.curTime / MarchInfo.targetTime;
			if(MarchInfo.curTime >= MarchInfo.targetTime && bol) {
				bol = false;
				WorldUIMain.Instance.CloseUIWindow (0);
			}

			// TICKT_TIME starts at 0 on enable, so the first update shows the type text at once.
			// The detail line follows 3 seconds later, and the two then alternate.
			TICKT_TIME -= RealTime.deltaTime;
			if(TICKT_TIME <= 0) {
				if(changebol) {
					InitShowInfo ();
					TICKT_TIME = 3f;
					changebol = false;
				} else {
					InitShowTypeInfo ();
					TICKT_TIME = 3f;
					changebol = true;
				}
			}
		}
	}

	private void InitShowTypeInfo() {
		labName.text = ExlField_SlotsType.GetSlotsShowType((int)QTimeType);
	}

	private void InitShowInfo() {
		string temp = ExlField_SlotsType.GetSlotsShowInfo((int)QTimeType);
		string tempString = string.Empty;
		// A returning march (state 6) shows its origin point instead of its target.
		WorldUnit unit = World.TransformLandToUnit (MarchInfo.target.x, MarchInfo.target.y);
		if(MarchInfo.state == 6) {
			unit = World.TransformLandToUnit (MarchInfo.origin.x, MarchInfo.origin.y);
		}

		WorldUnit unitview = World.TransformUnitToViewUnit (unit.x, unit.y);
		if(MarchInfo.state == 1 || MarchInfo.state == 2 || MarchInfo.state == 3) {
			tempString = string.Format(temp, unitview.x, unitview.y);
		} else if(MarchInfo.state == 5) {
			// State 5 formats 0 and the gathered count. State 7 uses the template as is, and state
			// 11 leaves the label empty.
			tempString = string.Format(temp, 0, MarchInfo.getCount);
		} else if(MarchInfo.state == 6) {
			tempString = string.Format(temp, unitview.x, unitview.y);
		} else if(MarchInfo.state == 7) {
			tempString = temp;
		}

		labName.text = tempString;
	}
}
