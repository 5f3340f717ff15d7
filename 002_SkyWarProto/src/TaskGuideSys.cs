/*
 * Runs task guidance: jumping to a task's target and stepping through the task's ordered in-window
 * guide steps. Initialize registers one jump worker per jump type. Each jump publishes an event
 * that this system also listens to, and that event resets the current guide steps. Button and
 * scroller steps from a guide config are merged, sorted by order and held in a linked list with a
 * current node. CheckAddGuideEffect and CheckRemoveGuideEffect attach a step to a window or drop
 * it, and m_added_guide records which window shows which step. Talk windows open after a delay,
 * once blocking windows are closed.
 */
using System.Collections;
using System.Collections.Generic;
using zenrelin;
using UnityEngine;
using LinkedListNode = System.Collections.Generic.LinkedListNode<BaseGuideType>;
using LinkedList = System.Collections.Generic.LinkedList<BaseGuideType>;

[RegisterSystemAttribute(typeof(TaskGuideSys))]
public class TaskGuideSys : TCoreSystem<TaskGuideSys>, IInitializeable
{
    //任务跳转
    private Dictionary<TaskJumpType, BaseJumpWorker> m_jumpWorkerDict;
    /// <summary>
    /// Worker of the last jump, until OnGuideCompleted clears it.
    /// </summary>
    private ITaskJumpWorker m_currGuideWorker;

    /// <summary>
    /// -1 marks that no guide is loaded; CheckRemoveGuideEffect sets it back so that the next
    /// InitCustomizedGuide rebuilds the list even for the same task.
    /// </summary>
    private int m_current_guide_id = -1;//当前界面正在引导的任务id
    private LinkedListNode _m_current_guide;//当前界面引导节点
    private LinkedList m_guide_linked_list;//当前界面引导链表
    /// <summary>
    /// Maps each window to the guide step whose effect it shows; being a dictionary key, a window
    /// holds at most one step.
    /// </summary>
    private Dictionary<BaseWindow, BaseGuideType> m_added_guide = new Dictionary<BaseWindow, BaseGuideType>();

    private bool m_opened_hello_window = false;//已经打开过欢迎界面
    public static string GUIDE_EFF_NODE_NAME = "GuideEffect";

    public void Initialize()
    {
        m_jumpWorkerDict = new Dictionary<TaskJumpType, BaseJumpWorker>();
        RegisterJumpWorkers();
        TCoreSystem<EventSys>.Instance.AddListener<ClearPreviousTaskGuideEffect>(OnClearPreviousTaskGuideEffect);
    }

    private void OnClearPreviousTaskGuideEffect(ClearPreviousTaskGuideEffect evt)
    {
        ResetCustomizedGuide();
    }

    public void UnInitialize()
    {
        m_jumpWorkerDict = null;
        TCoreSystem<EventSys>.Instance.RemoveListener<ClearPreviousTaskGuideEffect>(OnClearPreviousTaskGuideEffect);
    }

    private void RegisterJumpWorkers()
    {
        this.RegisterGuideWorker<BuildingJumpWorker>(TaskJumpType.Building);
        this.RegisterGuideWorker<DemandJumpWorker>(TaskJumpType.Demand);
    }

    private void RegisterGuideWorker<T>(TaskJumpType typeId) where T:ITaskJumpWorker,new()
    {
        // Dictionary.Add throws if a second worker is registered for the same jump type.
        this.m_jumpWorkerDict.Add(typeId, new T() as BaseJumpWorker);
    }

    public void JumpTaskForGuide(GameTask task)
    {
        BaseJumpWorker worker = null;
        if (this.m_jumpWorkerDict.TryGetValue((TaskJumpType)task.Data.JumpID, out worker))
        {
            this.m_currGuideWorker = worker;
            // Reset runs before DoJump so the worker starts clean for this task.
            worker.Reset();
            worker.DoJump(task);
        }
    }

    // 获取当前引导任务类型
    public ITaskJumpWorker CurrentGuide
    {
        get { return m_currGuideWorker; }
    }

    public void OnGuideCompleted(ITaskJumpWorker worker)
    {
        m_currGuideWorker = null;
    }


    /// <summary>
    /// 设置引导时需要立即开始执行引导
    /// </summary>
    LinkedListNode m_current_guide{
        get { return _m_current_guide; }
        // Setting a non-null node starts that step at once if its window is already open; setting
        // null only clears it.
        set
        {
            _m_current_guide = value;
            if (m_current_guide != null)
            {
                ProceedImmediatelyIfWindowOpened();
            }
        }
    }
    
    /// <summary>
    /// 重置上一个任务的引导
    /// </summary>
    public void ResetCustomizedGuide()
    {
        if (m_current_guide != null )
        {
            BaseWindow window = m_current_guide.Value.m_curr_window;
            if (window != null && m_added_guide.ContainsKey(window))
            {
                m_added_guide[window].Destroy();
                m_added_guide.Remove(window);
            }
        }
        // Resets every step in the list, not just the current one, then forgets all windows, so
        // guidance restarts from nothing.
        ResetAllGuide();
        m_added_guide.Clear();
        m_current_guide = null;
    }

    /// <summary>
    /// 通过task中的引导id初始化自定义引导
    /// </summary>
    /// <param name="task"></param>
    public void InitCustomizedGuide(GameTask task)
    {
        // With the same guide id, the built list is reused: its steps are reset and guidance
        // restarts from the first step without reloading config.
        if (m_current_guide_id == task.Data.GuideID)//同一任务的引导
        {
            ResetAllGuide();
            m_added_guide.Clear();
            m_current_guide = m_guide_linked_list.First;
            return; 
        }

        m_current_guide_id = task.Data.GuideID;
        ResGuide cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResGuideList>(task.Data.GuideID) as ResGuide;
        List<BaseGuideType> list = new List<BaseGuideType>();
        m_guide_linked_list = new LinkedList();
        // A missing config leaves an empty list and no current step, but the id is still recorded.
        if (cfg == null) return;
        for (int i = 0; i < cfg.button.Count; i++)
        {
            ButtonGuide button_guide = new ButtonGuide(cfg.button[i]);
            list.Add(button_guide);
        }
        for (int i = 0; i < cfg.scroller.Count; i++)
        {
            ScrollerGuide scroller_guide = new ScrollerGuide(cfg.scroller[i]);
            list.Add(scroller_guide);
        }
        // Orders steps by m_order ascending; e.g. orders 3, 1 and 2 run as 1, 2, 3.
        list.Sort((BaseGuideType a, BaseGuideType b) =>
        {
            return a.m_order - b.m_order;
        });
        for (int i = 0; i < list.Count; i++)
        {
            m_guide_linked_list.AddLast(list[i]);
        }
        m_current_guide = m_guide_linked_list.First;
    }

    /// <summary>
    /// 引导进度下一步
    /// </summary>
    public void NextGuide()
    {
        BaseWindow window = m_current_guide.Value.m_curr_window;
        if (window != null && m_added_guide.ContainsKey(window))
        {
            m_added_guide[window].Destroy();
            m_added_guide.Remove(window);
        }
        // Assigning Next goes through the setter, which starts the next step if its window is
        // open; after the last step this becomes null and guidance stops.
        m_current_guide = m_current_guide.Next;
    }
    /// <summary>
    /// 没有添加就开始添加引导效果
    /// </summary>
    /// <param name="window"></param>
    public void CheckAddGuideEffect(BaseWindow window)
    {
        if (m_current_guide == null)
            return;
        // The window is recorded only when CheckShowGuide returns true, so a later call for the
        // same window can still attach the step.
        if (!m_added_guide.ContainsKey(window))
        {
            if (m_current_guide.Value.CheckShowGuide(window))
            {
                m_added_guide.Add(window, m_current_guide.Value);
            }
        }
    }
    /// <summary>
    /// 界面已添加引导效果时清理全部引导
    /// </summary>
    /// <param name="window"></param>
    public void CheckRemoveGuideEffect(BaseWindow window)
    {
        // A window that shows a step ends the whole guide here: every attached step is destroyed
        // and the id is reset, so the next InitCustomizedGuide rebuilds from config.
        if (m_added_guide.ContainsKey(window))
        {
            m_current_guide_id = -1;//需要清理之前的引导对象
            m_current_guide = null;
            m_guide_linked_list = null;
            foreach (var pair in m_added_guide)
            {
                BaseGuideType base_guide = pair.Value;
                base_guide.Destroy();
            }
            m_added_guide.Clear();
        }
    }

    /// <summary>
    /// 设置当前引导的节点 立即尝试开启引导
    /// </summary>
    void ProceedImmediatelyIfWindowOpened()
    {
        if (m_current_guide == null ||  m_current_guide.Value == null)
            return;
        // Looks up the step's window by path, and only an open window is asked to check its guide.
        var ui = TCoreSystem<UISys>.Instance.GetWindow(m_current_guide.Value.m_window_path);
        if (ui != null && ui.m_open)
        {
            ui.CheckGuide();
        }
    }

    /// <summary>
    /// 重置当前引导对象
    /// </summary>
    void ResetAllGuide()
    {
        if (m_guide_linked_list != null)
        {
            LinkedListNode node = m_guide_linked_list.First;
            while (node != null)
            {
                node.Value.Reset();
                node = node.Next;
            }
        }
    }

    public void TryOpenHelloWindow(int guide_id)
    {
        // Runs only when the login day count is zero or less, and only once in the lifetime of
        // this system.
        if (TCoreSystem<GameDataMgr>.Instance.LoginDayCount <= 0 && m_opened_hello_window == false)
        {
            m_opened_hello_window = true;
            GameRoot.Instance.StartCoroutine(DelayOpenTalkWindow(guide_id));
        }
    }

    public void TryOpenTalkWindow(int guide_id)
    {
        GameRoot.Instance.StartCoroutine(DelayOpenTalkWindow(guide_id));
    }

    private IEnumerator DelayOpenTalkWindow(int guide_id)
    {
        // Config values are scaled by 0.001 for WaitForSeconds; e.g. 1500 waits 1.5 seconds.
        yield return new WaitForSeconds(ConstantData.GetValue(11202) * 0.001f);
        BaseWindow levelup_window = null;
        BaseWindow announcement_window = null;
        // Polls, waiting between checks, until neither the level-up window nor the notice window
        // is open, so the talk window does not open over them.
        while (true)
        {
            levelup_window = TCoreSystem<UISys>.Instance.GetWindow("Role/role_levelup_window");
            if (levelup_window != null && levelup_window.m_open)
            {
                yield return new WaitForSeconds(ConstantData.GetValue(11201) * 0.001f);
                continue;
            }
            announcement_window = TCoreSystem<UISys>.Instance.GetWindow("setting/notice_ui_window");
            if (announcement_window != null && announcement_window.m_open)
            {
                yield return new WaitForSeconds(ConstantData.GetValue(11201) * 0.001f);
                continue;
            }
            break;
        }
        // The talk window opens only for a positive id whose config has talk entries, and the id
        // is passed to it as the window argument.
        if (guide_id > 0)
        {
            ResGuide guide_cfg = TCoreSystem<TableLoader>.Instance.GetEntry<ResGuideList>(guide_id) as ResGuide;
            if (guide_cfg != null && guide_cfg.talk != null && guide_cfg.talk.Count > 0)
            {
                TCoreSystem<UISys>.Instance.OpenWindow("Guide/guide_talk_window", UILayer.Forground, new object[] { guide_id });
            }
        }
    }
}
