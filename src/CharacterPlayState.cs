/*
 * Runs the cat's play-with-ball sequence as one state of the character's state machine. OnEnter
 * locks ball touches and walks the cat at 2.5 times speed to a locator beside the ball. On
 * arrival, BeginPlaying stops the ball and queues timed events on a private EventScheduler:
 * hearts, the switch to Entangled, and EndPlaying, which trades wool for experience and rolls the
 * ball away. OnExit forces a still-pending EndPlaying to run, then cancels the rest.
 */
using System.Collections;
using UnityEngine;

public class CharacterPlayState : MonoBehaviour, IState
{
	//================================================================================
	// Properties
	//================================================================================
	private EventScheduler _scheduler;
	/// <summary>
	/// Handle of the queued EndPlaying event, kept so OnExit can tell whether it already ran and
	/// can run it early if not.
	/// </summary>
	private EventScheduler.Event _endPlaying;
	private Transform _target;
	/// <summary>
	/// Ball rotation captured when playing starts; while set, Update rocks the ball around it, and
	/// null means no rocking.
	/// </summary>
	private Quaternion? _ballBaseRot;
	private GameObject _walkSound;
	
	//================================================================================
	// Variables(Static)
	//================================================================================
	static Character character
	{
		get { return Character.finder.cached; }
	}

	static AppSettings settings
	{
		get { return AppSettingsManager.cachedSettings; }
	}
	
	static Ball ball
	{
		get { return Ball.finder.cached; }
	}
	ICageItemsData cageItemsData
	{
		get { return DataFinder.Cached<ICageItemsData>(); }
	}
	ICountableItemsData countableItemsData
	{
		get { return DataFinder.Cached<ICountableItemsData>(); }
	}
	int idealWoolCountPerPlay
	{
		get
		{
			CountableItem wool = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
			// Wool per play grows in steps with the stock: 1 to 10 gives 1, 11 to 50 gives 10,
			// then 10 more per 50, up to 100 above 450; e.g. 120 wool gives 30.
			if (wool.count <= 0) return 0;
			if (wool.count <= 10) return 1;
			if (wool.count <= 50) return 10;
			if (wool.count <= 100) return 20;
			if (wool.count <= 150) return 30;
			if (wool.count <= 200) return 40;
			if (wool.count <= 250) return 50;
			if (wool.count <= 300) return 60;
			if (wool.count <= 350) return 70;
			if (wool.count <= 400) return 80;
			if (wool.count <= 450) return 90;
			return 100;
		}
	}
	int actualWoolCountPerPlay
	{
		get
		{
			// Caps the ideal count at the wool needed to reach the next level, where requiredExp
			// is what is left and never negative. E.g. expPerWool 5, required 23, ideal 10: 50 is
			// not below 23, 23/5 is 4, and 4*5=20 falls short, so 5 is returned; a required of 0
			// returns 0.
			int count = idealWoolCountPerPlay;
			int level = DataFinder.Cached<ILevelData>().level;
			int requiredExp = Mathf.Max(0, settings.levelSettings.GetExpForLevel(level + 1) - DataFinder.Cached<ILevelData>().exp);
			BallMetadata metadata = (BallMetadata)NyankoCageItems.Balls(settings)[NyankoCageItems.Ball(cageItemsData).current];
			int totalExp = metadata.expPerWool * count;
			if (totalExp < requiredExp)
				return count;
			int temporary = requiredExp / metadata.expPerWool;
			if (temporary * metadata.expPerWool >= requiredExp)
				return temporary;
			else
				return temporary + 1;
		}
	}

	//================================================================================
	// Messages
	//================================================================================
	public void OnEnter(Hashtable parameters)
	{
		// The ball stays locked against touches until OnExit; the cat heads to the right locator
		// when at or left of the ball's x, otherwise to the left one.
		ball.touchLocker.Lock(this);
		
		// 目的地を取得
		_target = character.transform.position.x <= ball.transform.position.x ? ball.rightCatLocator : ball.leftCatLocator;
		
		// 倍速（一時的）
		character.walk.timeScale *= 2.5f;
		
		// 移動開始
		character.walk.WalkTo(_target.position, () =>
		{
			if (_target == ball.leftCatLocator)
				character.flip.SetRight();
			else
				character.flip.SetLeft();
			
			BeginPlaying();
		});
		_walkSound = (GameObject)Instantiate(Resources.Load("SE/Walk Sound", typeof(GameObject)));
	}
	
	public void OnExit()
	{
		Destroy(_walkSound);
		
		// 歩行を停止
		if (character.walk.isWalking) character.walk.Abort();
		character.walk.timeScale = 1.0f;
		
		// 投げ終え
		if (_scheduler.IsEventQueued(_endPlaying))
		{
			// EndPlaying has not fired yet: cancel its timer and run it now, so wool is still
			// spent and the ball is released when the state is left early.
			_scheduler.CancelEvent(_endPlaying);
			_endPlaying.action();
		}
		// The Entangled change and the hearts still queued would fire at the next entry.
		_scheduler.CancelAllEvents();
		_endPlaying = null;
		
		_target = null;
		
		
		ball.touchLocker.Unlock(this);
	}
	
	void Awake()
	{
		_scheduler = gameObject.AddComponent<EventScheduler>();
	}
	
	void Update()
	{
		// Re-aims every frame so the walk follows the locator if the ball moves; once walking
		// ends, the footstep sound object is removed.
		if (character.walk.isWalking)
			character.walk.ChangeTarget(_target.position);
		else
			Destroy(_walkSound);
		
		if (_ballBaseRot != null)
		{
			// 毛糸玉の回転を動かす
			int sign = _target == ball.leftCatLocator ? 1 : -1;
			// Rocks the ball 15 degrees one way on frame Play1_1 and the other way on Play1_3,
			// mirrored by sign for the side the cat plays from.
			if (character.animator.spriteAnimator.Sprite.spriteName.EndsWith("Play1_1"))
				ball.sprite.transform.rotation = _ballBaseRot.Value * Quaternion.AngleAxis(-15 * sign, Vector3.forward);
			else if (character.animator.spriteAnimator.Sprite.spriteName.EndsWith("Play1_3"))
				ball.sprite.transform.rotation = _ballBaseRot.Value * Quaternion.AngleAxis(+15 * sign, Vector3.forward);
			else
				ball.sprite.transform.rotation = _ballBaseRot.Value;
		}
	}
	
	//================================================================================
	// Actions
	//================================================================================
	void BeginPlaying()
	{
		// 毛糸玉の回転
		ball.Stop();
		_ballBaseRot = ball.sprite.transform.rotation;
		
		//========================================
		// アニメーション（仮）
		//========================================
		
		// アニメ
		character.animator.PlayAnimation("Play", 1.0f);
		
		// 投げ終わりの時間
		_endPlaying = _scheduler.ScheduleEvent(EndPlaying, 2.0f);
		
		// 毛糸で絡まり始める
		_scheduler.ScheduleEvent(() =>
		{
			character.ai.stateManager.ChangeState("Entangled");
		}, 2.0f);
		
		// ハート（仮）
		for (int i=0; i<3; ++i)
		{
			// Three sound-and-heart events at 0, about 0.67 and about 1.33 seconds, all before
			// EndPlaying at 2 seconds.
			_scheduler.ScheduleEvent(() =>
			{
				var obj = (GameObject)Instantiate(Resources.Load("SE/Play Sound", typeof(GameObject)));
				Destroy(obj, obj.audio.clip.length);
				CreateHeart();
			}, (2.0f / 3.0f) * i);
		}
	}

	void EndPlaying()
	{
		_ballBaseRot = null;
		// Sends the ball off slowly in the direction opposite the sign of the cat's horizontal
		// scale.
		ball.SlowMove((int)Mathf.Sign(-character.flip.cachedTransform.localScale.x));
		
		//========================================
		// 羊毛をアイテムにする
		//========================================
		
		ScreenState homeState = ScreenManager.finder.cached.GetState("Home");
		
		CountableItem item = NyankoCountableItems.Wool(DataFinder.Cached<ICountableItemsData>());
		int consumedCount = item.Consume(actualWoolCountPerPlay);
		
		if (consumedCount > 0)
		{
			BallMetadata metadata = (BallMetadata)NyankoCageItems.Balls(settings)[NyankoCageItems.Ball(cageItemsData).current];
			// Experience per wool is expRate times 10, rounded, then multiplied by the count
			// Consume returned; e.g. expRate 1.5 and 4 wool give 15 * 4 = 60.
			int exp = Mathf.RoundToInt(10f * metadata.expRate) * consumedCount;
			
			// レベルアップしていたら表示
			bool didLevelUp;
			character.levelManager.AddExp(exp, out didLevelUp);
			if (didLevelUp)
			{
				LevelUpHelper helper = homeState.screen.GetComponent<LevelUpHelper>();
				helper.ShowLevelUpDialogAndTryEvolve();
			}
			
			SaveManager.finder.cached.Save();
			
			// Homeの経験表示も更新しておく
			HomeView homeView = homeState.screen.GetComponent<HomeView>();
			homeView.RefreshDisplayLevel(level: true, exp: true, lapExpBar: didLevelUp);
		}
		
		if (item.count <= 0)
			Ball.finder.cached.FadeOut(); // 完全になくなる場合のみFadeOutする
	}
	
	void CreateHeart()
	{
		var obj = (GameObject)Instantiate(Resources.Load("Heart", typeof(GameObject)));
		var scale = UnityEngine.Random.Range(0.5f, 1.0f);
		obj.transform.parent = UIRoot.list[0].transform;
		obj.transform.position = character.transform.position + Vector3.up * 0.2f;
		obj.transform.localScale = new Vector3(scale, scale, 1.0f);
	}
}
