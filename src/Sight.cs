/*
 * Drives a targeting reticle. Show puts the green sight at the start object, and Update slides it
 * toward the target car until it is close enough to snap and parent to the car. Once locked, while
 * the target's z lead over the start lies strictly between 0 and 150, a red line appears at the
 * start's x and the green sight pulses through Go tweens. Outside that band the line hides and the
 * pulse stops. Reset and SetActiveRecursively(false) clear the targets, and only Reset keeps them
 * as the previous ones.
 */
using UnityEngine;
using IceEngine.Interfaces;
using IceEngine.Patterns;
using IceEngine.DB;

public class Sight : MonoBehaviour {

	public static readonly float MAX_TO_ATTACK = 150.0f;
	public static readonly float MIN_TO_ATTACK = 0.0f;
	public static readonly float MAX_TO_SEARCH_ATTACK = 280.0f;
	public static readonly float MIN_TO_SEARCH_ATTACK = 1.0f;
	/// <summary>
	/// Allowed x distance between target and start for an attack.
	/// </summary>
	public static readonly float ACCURACY_TO_ATTACK = 1.0f;
	
	//移动到目的目标
	private Transform _moveTarget;
	private Transform _startObject;
	private Car _moveCar;
	//保存上一个目标
	private Transform _moveTargetPrevious;
	private Transform _startObjectPrevious;
	private Car _moveCarPrevious;
	
	//是否结束瞄准移动cursor
	private bool isEndSighting;
	//初始化参数
	private Vector3 initialRotationGreen;
	private Vector3 initialScaleGreen;

	//瞄准时，启动瞄准放大特效
	private float sightGreenTimer;
	private Transform sightGreen;
	private Transform sightRed;

	void Awake() {
		//获得组件
		sightGreen = transform.Find("SightGreen");
		sightRed = transform.Find("SightRed");
		//获得初始缩放以及位置值
		initialRotationGreen = sightGreen.eulerAngles;
		initialScaleGreen = sightGreen.localScale;
		//隐藏
		sightGreen.gameObject.active = false;
		sightRed.gameObject.active = false;
	}
	
	void Update () {
		// Nothing happens until Show has set all three references.
		if(_startObject == null || _moveCar == null || _moveTarget == null) {
			return;
		}
		//瞄准ing
		if(_moveTarget != null && !isEndSighting) {
			//设定瞄准目标
			Vector3 target = new Vector3(_moveTarget.position.x, sightGreen.position.y, _moveTarget.position.z);
			//瞄准过程
			sightGreen.position = Vector3.MoveTowards(sightGreen.position, target, Time.deltaTime * 250f);
			
			//误差结束范围
			float x1 = sightGreen.position.x - _moveTarget.position.x;
			float z1 = sightGreen.position.z - _moveTarget.position.z;
			// At 60 fps deltaTime is about 0.0167, so the sight moves about 4.2 units a frame and
			// snaps within about 8.3.
			if(Mathf.Sqrt(Mathf.Pow(x1,2)+Mathf.Pow(z1,2)) < Time.deltaTime * 500f) {
				//寻找镜头停在目标车上
				sightGreen.position = new Vector3(_moveTarget.position.x, sightGreen.position.y, _moveTarget.position.z);
				// Parenting keeps the locked sight on the moving car.
				sightGreen.parent = _moveTarget;
				//瞄准完成
				isEndSighting = true;
			}
		}
		//瞄准结束
		if(isEndSighting) {
			//在最大瞄准线内，显示屏幕标线
			if(sightGreen.position.z - _startObject.position.z < MAX_TO_ATTACK && sightGreen.position.z - _startObject.position.z > MIN_TO_ATTACK) {	
				if(!sightRed.gameObject.active) {
					sightRed.gameObject.SetActiveRecursively(true);
				}
				//红色标线对齐起点的x
				Vector3 target = new Vector3(_startObject.position.x, sightGreen.position.y, sightGreen.position.z);
				sightRed.position = target;

				//缩放显示特效
				if(sightGreenTimer < Global.SIGHT_GREEN_SCALE_TIME) {
					sightGreenTimer += Time.deltaTime;
				} else {
					sightGreenTimer = 0;
					GoTweenConfig config = new GoTweenConfig();
					config.vector3Prop("localScale", sightGreen.localScale * 0.5f);
					config.onComplete(delegate(AbstractGoTween obj){
						Go.to(sightGreen, Global.SIGHT_GREEN_SCALE_TIME / 2, new GoTweenConfig().vector3Prop("localScale", sightGreen.localScale / 0.5f));
					});
					Go.to(sightGreen, Global.SIGHT_GREEN_SCALE_TIME / 2, config);
				}
			} else {
				// Hides only on the change, and killing the tweens can leave the scale mid-pulse,
				// which Show later restores.
				if(sightRed.gameObject.active) {
					sightRed.gameObject.SetActiveRecursively(false);
					//关闭屏幕标线，停止缩放动画
					Go.killAllTweensWithTarget(sightGreen);
				}
			}
		}
	}
	//显示瞄准线，从起点出发，动态变化的瞄准线
	public void Show(Transform startObject, Car endObject) {
		// Rotation, scale and timer are reset, so a pulse left from a previous target does not
		// carry over.
		gameObject.active = true;
		sightGreen.gameObject.SetActiveRecursively(true);
		sightGreen.eulerAngles = initialRotationGreen;
		sightGreen.localScale = initialScaleGreen;
		sightGreenTimer = 0;
		sightRed.gameObject.SetActiveRecursively(false);
		//保存起始目标
		_startObject = startObject;
		//保存当前终点目标
		_moveCar = endObject;
		_moveTarget = endObject.transform;
		//绿色瞄准线位置设定为起始目标
		Vector3 pos = new Vector3(_startObject.position.x, sightGreen.position.y, _startObject.position.z);
		sightGreen.position = pos;

		isEndSighting = false;
	}
	//当前瞄准是否符合攻击条件
	public bool isShouldAttacking() {
		// Uses the car's real position rather than the sight. An x gap of 0.5 with a z lead of 100
		// returns true, while a lead of exactly 150 returns false.
		if(Mathf.Abs(_moveTarget.position.x - _startObject.position.x) < ACCURACY_TO_ATTACK) {
			if(_moveTarget.position.z - _startObject.position.z > MIN_TO_ATTACK) {
				if(_moveTarget.position.z - _startObject.position.z < MAX_TO_ATTACK) {
					return true;
				}
			}
		}
		return false;
	}
	//另一个对等的判断函数，如果距离飞船很近，或者在飞船后面，立即切换目标
	public bool isShouldChangeTarget() {
		// A lead under 0.1, including any target behind the start, asks for a new target.
		if(_moveTarget.position.z - _startObject.position.z < 0.1f) {
			return true;
		}
		return false;
	}
		
	/// <summary>
	/// Clears the targets without saving them as previous, unlike Reset.
	/// </summary>
	public void SetActiveRecursively(bool value) {
		gameObject.SetActiveRecursively(value);
		if(!value) {
			_moveCar = null;
			_moveTarget = null;
			_startObject = null;
		}
	}
	//获得瞄准目标
	public Transform MoveTarget {
		get{
			return _moveTarget;
		}
	}
	//获得瞄准车
	public Car MoveTargetCar {
		get{
			return _moveCar;
		}
	}
	//获得上一个瞄准目标
	public Transform MoveTargetPrevious {
		get{
			return _moveTargetPrevious;
		}
	}
	//获得上一个瞄准车
	public Car MoveTargetCarPrevious {
		get{
			return _moveCarPrevious;
		}
	}
	//重新开始
	public void Reset() {
		Go.killAllTweensWithTarget(sightGreen);
		// Reparenting undoes the lock on the car.
		sightGreen.parent = this.transform;
		sightGreen.gameObject.active = false;
		sightRed.gameObject.active = false;

		//保留上一次瞄准目标,起始目标
		if(_moveTarget != null && _startObject != null && _moveCar != null) {
			_moveTargetPrevious = _moveTarget;
			_startObjectPrevious = _startObject;
			_moveCarPrevious = _moveCar;
		}

		//初始化
		_moveCar = null;
		_moveTarget = null;
		_startObject = null;
		isEndSighting = false;
	}
}
