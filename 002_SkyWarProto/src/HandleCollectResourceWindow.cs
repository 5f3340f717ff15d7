/*
 * Animates collected resources as icons flying from a screen point into per-type side bars.
 * OnCreateWindow builds the Equip, Crystal, Oil and Iron bars under "list", each with a matching
 * content render, and registers them, and this window as displayer, with ResourceCollectSys;
 * OnDestroyWindow undoes both. ShowCollect spawns one or more icons and moves each along a
 * randomly bent DOTween path. It destroys each icon on arrival and invokes the callback once,
 * after the last icon lands.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// handle the "SomeResource go into the Target"
/// 资源进入目标
/// such as : gold go into the gold collecting bar, wood go into the wood collecting bar
/// </summary>
public class HandleCollectResourceWindow : BaseWindow,INeedCloseWhenSceneTransition,IResourceCollectDisplayer {
	GameObject m_collectBarPrefab;
	GameObject m_collectBarEquipPrefab;
	GameObject m_iconResourcePrefab;
	GameObject m_iconEquipPrefab;

	ResourceCollectSideBar m_equipCollectTarget;
	ResourceCollectSideBar m_crystalCollectTarget;
	ResourceCollectSideBar m_oilCollectTarget;
	ResourceCollectSideBar m_ironCollectTarget;

	Transform m_listTr;

	public AnimationCurve pathCurve;

	public float duration = 1f;

	public int maxIconCount = 8;
	/// <summary>
	/// How much of the amount one flying icon stands for; GetIconCount divides by it.
	/// </summary>
	public int ammountPerIconPresent = 1;

	/// <summary>
	/// Fraction of the way from start to end where the path's bend point sits, before the jitter of
	/// paramMidPosRandomRange is added.
	/// </summary>
	[Range(0f,1f)]
	public float paramMidPos = 0.3f;

	[Range(0f,0.2f)]
	public float paramMidPosRandomRange = 0.1f;

	/// <summary>
	/// Largest sideways offset of the bend point, as a fraction of the start-to-end distance.
	/// </summary>
	[Range(0f,1f)]
	public float verticleDistanceRange = 0.2f;

	[Range(0f,1f)]
	public float maxFlyDelay = 0.3f;

	public override void OnCreateWindow ()
	{
		base.OnCreateWindow ();
		m_collectBarPrefab = Find ("prefabs/collect_bar_prefab").gameObject;
		m_collectBarEquipPrefab = Find ("prefabs/collect_bar_prefab_equip").gameObject;
		m_iconResourcePrefab = Find ("prefabs/icon_resource_prefab").gameObject;
		m_iconEquipPrefab = Find ("prefabs/icon_equip_prefab").gameObject;

		m_listTr = Find ("list");

		m_equipCollectTarget = CreateSideBar (ResourceCollectSys.ResType.Equip);
		m_crystalCollectTarget = CreateSideBar (ResourceCollectSys.ResType.Crystal);
		m_oilCollectTarget = CreateSideBar (ResourceCollectSys.ResType.Oil);
		m_ironCollectTarget = CreateSideBar (ResourceCollectSys.ResType.Iron);

		TCoreSystem<ResourceCollectSys>.Instance.SetCollectDisplayer (this);
		TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget (m_equipCollectTarget);
		TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget (m_crystalCollectTarget);
		TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget (m_oilCollectTarget);
		TCoreSystem<ResourceCollectSys>.Instance.RegisterCollectTarget (m_ironCollectTarget);
	}

	ResourceCollectSideBar CreateSideBar(ResourceCollectSys.ResType type){
		GameObject obj = null;
		if(type == ResourceCollectSys.ResType.Equip){
			obj = GameUtils.InstantiateGameObject(m_collectBarEquipPrefab,m_listTr);
		}else{
			obj = GameUtils.InstantiateGameObject(m_collectBarPrefab,m_listTr);
		}
		var c = obj.GetComponent<ResourceCollectSideBar>();
		// Type and render must be set before Init, because Init calls the render's OnInit.
		c.ForResType = type;
		c.SetContentRender(this.CreateSideBarRender(type));
		c.Init();
		return c;
	}

	CollectSideBarContentRender CreateSideBarRender(ResourceCollectSys.ResType type){
		if(type == ResourceCollectSys.ResType.Equip){
			return new EquipSideBarRender();
		}else{
			return new MaterialsSideBarRender(type);
		}
	}

	public override void OnDestroyWindow ()
	{
		base.OnDestroyWindow ();

		TCoreSystem<ResourceCollectSys>.Instance.SetCollectDisplayer (null);
		TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget (m_equipCollectTarget);
		TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget (m_crystalCollectTarget);
		TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget (m_oilCollectTarget);
		TCoreSystem<ResourceCollectSys>.Instance.UnRegisterCollectTarget (m_ironCollectTarget);
	}

	public override void OnOpenWindow (params object[] theParams)
	{
		base.OnOpenWindow (theParams);
	}

	public override void OnCloseWindow ()
	{
		base.OnCloseWindow ();
	}
	
	public void ShowCollect (ResourceCollectSys.ResType type, Vector2 fromScreenPos, Vector2 toScreenPos, int ammount, Sprite icon , Action completedCallback)
	{
		GameObject o = GetIconObj (type);
		RectTransform tr = o.GetComponent<RectTransform>();
		Image image = o.GetComponent<Image> ();
		image.sprite = icon;

		Camera cam = TCoreSystem<UISys>.Instance.UICamera;
		// Both points are converted with the first icon's RectTransform. Every icon is created
		// under this window's transform, so the same local positions serve all of them.
		var fromLocPos = ScreenToLocalPosition( tr,fromScreenPos);
		var toLocPos = ScreenToLocalPosition(tr,toScreenPos);
		
		tr.localPosition = fromLocPos;

		// A single unit flies as one icon that also spins a full turn. Any other amount, including
		// zero or less, takes the multi-icon branch.
		if(ammount == 1){
			tr.DOLocalRotate (new Vector3 (0,0,360), duration, RotateMode.FastBeyond360).SetEase (pathCurve);
			tr.DOLocalPath(GetPaths(fromLocPos,toLocPos), duration, PathType.CatmullRom, PathMode.Full3D).SetEase (pathCurve)
				.OnComplete(()=>{
				if(completedCallback != null){
					completedCallback();
				}
				ReleaseObj(o);
			});
		}else{
			var count = GetIconCount(ammount);
			int completedCount = 0;
			for(int i=1;i<= count ;i++){
				// The icon created above is reused for the first iteration.
				bool useFirst = i == 1;
				if(!useFirst){
					o = GetIconObj(type);
					tr = o.GetComponent<RectTransform>();
					image = o.GetComponent<Image>();
					image.sprite = icon;
				}
				tr.localPosition = fromLocPos;
				// o is reassigned on each iteration, so the closure captures this copy and
				// destroys its own icon.
				var oProxy = o;
				tr.DOLocalPath(GetPaths(fromLocPos,toLocPos), duration, PathType.CatmullRom, PathMode.Full3D).SetEase (pathCurve).SetDelay(GetDelay (i))
					.OnComplete(()=>{
						ReleaseObj(oProxy);
						// completedCount is shared by all the closures, so the callback fires only
						// when the last icon arrives.
						completedCount++;
						if(completedCount == count){
							if(completedCallback != null){
								completedCallback();
							}
						}
					});
			}
		}
	}

	/// <summary>
	/// With the defaults (1 per icon, at most 8), amount 3 gives 3/1+1 = 4 icons, and amount 20
	/// exceeds 8 and gives 8. An amount at or below ammountPerIconPresent gives 1.
	/// </summary>
	private int GetIconCount(int ammount){
		if(ammount<= ammountPerIconPresent){
			return 1;
		}else if(ammount > maxIconCount * ammountPerIconPresent){
			return maxIconCount;
		}else{
			return ammount/ammountPerIconPresent + 1;
		}
	}

	/// <summary>
	/// The first icon leaves at once; the rest get a random delay from 0 to maxFlyDelay so they
	/// spread out.
	/// </summary>
	private float GetDelay(int num){
		if(num == 1){
			return 0f;
		}else{
			return UnityEngine.Random.Range(0f,maxFlyDelay);
		}
	}

	private GameObject GetIconObj(ResourceCollectSys.ResType type){
		if(type == ResourceCollectSys.ResType.Equip){
			return GameUtils.InstantiateGameObject(m_iconEquipPrefab,this.transform);
		}else{
			return GameUtils.InstantiateGameObject(m_iconResourcePrefab,this.transform);
		}
	}

	private void ReleaseObj(GameObject o){
		GameObject.Destroy(o);
	}

	/// <summary>
	/// Moves tr in a straight line using pathCurve as the progress. LerpUnclamped lets curve values
	/// outside 0..1 overshoot, and the final assignment lands exactly on toPos however the last
	/// frame's time ends.
	/// </summary>
	IEnumerator _DoPath(RectTransform tr,Vector2 fromPos,Vector2 toPos,float duration,Action onCompleted){
		float time = 0;

		while(time < duration){
			var val = pathCurve.Evaluate(time/duration);
			Debug.Log("evaluate val:"+val+", time:"+time);
			var pos = Vector2.LerpUnclamped(fromPos,toPos,val);
			tr.localPosition = pos;
			time += Time.deltaTime;
			yield return null;
		}
		tr.localPosition = toPos;
		if(onCompleted != null){
			onCompleted();
		}
	}

	/// <summary>
	/// Builds a two-point CatmullRom path of a jittered bend point and the end. For example, start
	/// (0,0,0), end (100,0,0) and ratio 0.3 put the midpoint at (30,0,0). The direction (1,0,0)
	/// crossed with (0,0,-1) gives (0,1,0), and with ran 0.1 the bend sits 100*0.1 = 10 up, at
	/// (30,10,0). If start equals end, the normalized direction is zero and no offset is added.
	/// </summary>
	private Vector3[] GetPaths(Vector3 start,Vector3 end){
		var ratio = paramMidPos + UnityEngine.Random.Range(-paramMidPosRandomRange,paramMidPosRandomRange);

		var midPos = Vector3.Lerp(start,end,ratio);

		var d = (end - midPos);

		d = Vector3.Cross(d.normalized,new Vector3(0,0,-1));
		var dis = Vector3.Distance(start,end);
		var ran = UnityEngine.Random.Range(-verticleDistanceRange,verticleDistanceRange);
		var midTr = midPos + d*dis *ran;
		return new Vector3[]{midTr,end};
	}

	/// <summary>
	/// Projects source's world position to the screen through the UI camera, then into a point in
	/// target's rectangle space.
	/// </summary>
	public static Vector2 GetLocalPointWhenSamePosition(RectTransform source,RectTransform target){
		var screenPos = RectTransformUtility.WorldToScreenPoint(TCoreSystem<UISys>.Instance.UICamera,source.position);
		var localPos = Vector2.zero;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(target,screenPos,TCoreSystem<UISys>.Instance.UICamera,out localPos);
		return localPos;
	}

	/// <summary>
	/// Same conversion, but it returns a localPosition. The rect point is briefly set as target's
	/// anchoredPosition so Unity reports the matching localPosition. The old anchoredPosition is
	/// then restored, leaving target where it was.
	/// </summary>
	public static Vector3 GetLocalPositionWhenSameScreenPosition(RectTransform source,RectTransform target){
		var cam = TCoreSystem<UISys>.Instance.UICamera;
		var srcScreenPos = RectTransformUtility.WorldToScreenPoint (cam,source.position);
		var result = Vector2.zero;
		RectTransformUtility.ScreenPointToLocalPointInRectangle (target, srcScreenPos, TCoreSystem<UISys>.Instance.UICamera, out result);
		var tAnchoredPos = target.anchoredPosition;
		target.anchoredPosition = result;

		var tlocPos = target.localPosition;

		target.anchoredPosition = tAnchoredPos;
		return tlocPos;
	}

	/// <summary>
	/// Converts the screen point into tr's rectangle space and reads it back as a localPosition
	/// through the same temporary anchoredPosition swap. tr ends unmoved.
	/// </summary>
	public static Vector3 ScreenToLocalPosition(RectTransform tr,Vector2 screenPos){
		Vector2 localPos = Vector2.zero;
		RectTransformUtility.ScreenPointToLocalPointInRectangle(tr,screenPos,TCoreSystem<UISys>.Instance.UICamera,out localPos);
		
		var tAnchoredPos = tr.anchoredPosition;
		tr.anchoredPosition = localPos;
		
		var tlocPos = tr.localPosition;
		
		tr.anchoredPosition = tAnchoredPos;

		return tlocPos;
	}

	/// <summary>
	/// Returns false for every scene pair, so the window is kept across transitions.
	/// </summary>
	public bool IsNeedCloseWhenSceneTransition(string fromScene,string toScene){
		return false;
	}

}
