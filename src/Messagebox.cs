using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 메시지 박스
/// </summary>
public class Messagebox : PopupBase
{
  [SerializeField]
  private UILabel m_Message;      // 메시지
  [SerializeField]
  private UILabel m_OKBtnText;    // 확인 버튼 텍스트
  [SerializeField]
  private UILabel m_CloseBtnText; // 닫기(취소) 버튼 텍스트
  [SerializeField]
  private Transform m_OKBtn;      // 확인 버튼
  [SerializeField]
  private Transform m_CloseBtn;   // 닫기(취소) 버튼

  /// <summary>
  /// Pending prompts in arrival order. The head is the one on screen; Open reads it with Peek and
  /// each button handler removes it with Dequeue, so one Show call must match exactly one button
  /// press.
  /// </summary>
  private Queue<Message> m_MsgQueue = new Queue<Message>();

  /// <summary>
  /// Both layouts share a y of -100. A single OK button sits centred, and with two buttons they
  /// move 140 units left and right of centre.
  /// </summary>
  private Vector3 m_OneBtnOKPos = new Vector3(0, -100, 0);    // 한개 버튼일 경우 확인 버튼 위치
  private Vector3 m_TwoBtnOKPos = new Vector3(-140, -100, 0); // 두개 버튼일 경우 확인 버튼 위치
  private Vector3 m_TwoBtnClosePos = new Vector3(140, -100, 0);   // 두개 버튼일 경우 닫기(취소) 버튼 위치

  /// <summary>
  /// Set both by Awake and by the lazy getter below, and cleared in OnDestroy so the next access
  /// loads a fresh copy.
  /// </summary>
  protected static Messagebox m_instance = null;
  /// <summary>
  /// 메시지박스 인스턴스
  /// </summary>
  public static Messagebox Instance {
    get {
      if (null == m_instance) {
        // Returns null when the prefab cannot be loaded, so callers of Instance must cope with a
        // null result.
        GameObject uiRoot = ResourceLoader.Instance.Get<GameObject>("Static", "/UI/Messagebox");
        // ResLoad 메시지박스 UI
        if (null == uiRoot) {
          return null;
        }
        // ResLoad 메시지박스 UI

        // Instance 메시지박스 UI
        GameObject instance = (GameObject)GameObject.Instantiate(uiRoot, Vector3.zero, Quaternion.identity);
        if (null == instance) {
          return null;
        }
        // Instance 메시지박스 UI

        m_instance = instance.GetComponent<Messagebox>();
        // Keeps the box alive across scene loads so queued prompts and their callbacks are not
        // lost.
        DontDestroyOnLoad(instance);
      }
      return m_instance;
    }
  }

  void Awake()
  {
    // Instantiating the prefab in the getter runs Awake first, so the field is already set before
    // GetComponent assigns it again.
    m_instance = this;
    DontDestroyOnLoad(m_instance);
  }

  /// <summary>
  /// 메모리 정리
  /// </summary>
  protected override void OnDestroy()
  {
    m_Message = null;
    m_OKBtnText = null;
    m_CloseBtnText = null;
    m_OKBtn = null;
    m_CloseBtn = null;

    // Clearing the static lets the next Instance access recreate the box instead of returning a
    // destroyed object.
    m_instance = null;

    Util.DestroyQueue(ref m_MsgQueue);

    base.OnDestroy();
  }

  /// <summary>
  /// 초기화
  /// </summary>
  public void Initialize()
  {
    // Starts hidden; Open shows it once a message is queued.
    this.gameObject.SetActive(false);
  }

  #region System
  /// <summary>
  /// 확인 버튼 콜백이 있는 한개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction">확인 콜백</param>
  public void Show(string message, System.Action oKFunction = null)
  {
    // One-button prompt with the localised OK label. An empty close label keeps the previous
    // message's text off the hidden button.
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_OK);
    newMsg.m_CloseBtnText = string.Empty;
    newMsg.m_OKFunction = oKFunction;
    newMsg.m_bTwoBtn = false;
    m_MsgQueue.Enqueue(newMsg);

    // Every Show overload ends here and enqueues before registering, because Open peeks at the
    // queue and would throw on an empty one.
    this.Regist(true, false);
  }

  protected override void Open()
  {
    // Peek, not Dequeue. The message stays queued until a button handler consumes it.
    Message cur = m_MsgQueue.Peek();

    // 메시지 셋팅
    m_Message.text = cur.m_Message;
    m_OKBtnText.text = cur.m_OKBtnText;
    m_CloseBtnText.text = cur.m_CloseBtnText;

    // 버튼 개수에 따른 위치 변경 및 활성화
    if (true == cur.m_bTwoBtn) {
      m_OKBtn.localPosition = m_TwoBtnOKPos;

      m_CloseBtn.gameObject.SetActive(true);
      m_CloseBtn.localPosition = m_TwoBtnClosePos;
    } else {
      m_OKBtn.localPosition = m_OneBtnOKPos;
      m_CloseBtn.gameObject.SetActive(false);
    }

    // Base Open runs after the labels and layout are set, so the box never shows stale content.
    base.Open();
  }

  /// <summary>
  /// 콜백에 파라미터가 있는 한개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction1">확인 콜백</param>
  /// <param name="obj">확인 콜백 파라미터</param>
  public void Show(string message, System.Action<object> oKFunction1, System.Object obj)
  {
    // Same as the first overload, except OK calls the object-taking callback with obj.
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_OK);
    newMsg.m_CloseBtnText = string.Empty;
    newMsg.m_OKFunction1 = oKFunction1;
    newMsg.m_CallbackObj = obj;
    newMsg.m_bTwoBtn = false;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 문구를 변경할 수 있는 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction">확인 콜백</param>
  public void Show(string message, System.Action oKFunction, string okBtnText)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = okBtnText;
    newMsg.m_CloseBtnText = string.Empty;
    newMsg.m_OKFunction = oKFunction;
    newMsg.m_bTwoBtn = false;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 문구를 변경할 수 있는 파라미터가 있는 한개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction1">확인 콜백</param>
  /// <param name="obj">확인 콜백 파라미터</param>
  public void Show(string message, System.Action<object> oKFunction1, System.Object obj, string okBtnText)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = okBtnText;
    newMsg.m_CloseBtnText = string.Empty;
    newMsg.m_OKFunction1 = oKFunction1;
    newMsg.m_CallbackObj = obj;
    newMsg.m_bTwoBtn = false;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 콜백과 닫기(취소) 버튼 콜백이 있는 두개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction">확인 콜백</param>
  /// <param name="closeFunction">닫기(취소) 콜백</param>
  public void Show(string message, System.Action oKFunction, System.Action closeFunction)
  {
    // Two-button prompt; both labels come from localisation.
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_OK);
    newMsg.m_CloseBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_CANCEL);
    newMsg.m_OKFunction = oKFunction;
    newMsg.m_HideFunction = closeFunction;
    newMsg.m_bTwoBtn = true;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 콜백과 닫기(취소) 버튼 콜백에 파라미터가 있는 두개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction1">확인 콜백</param>
  /// <param name="obj">확인 콜백 파라미터</param>
  /// <param name="closeFunction">닫기(취소) 콜백</param>
  public void Show(string message, System.Action<object> oKFunction1, System.Object obj, System.Action closeFunction)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_OK);
    newMsg.m_CloseBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_CANCEL);
    newMsg.m_OKFunction1 = oKFunction1;
    newMsg.m_CallbackObj = obj;
    newMsg.m_HideFunction = closeFunction;
    newMsg.m_bTwoBtn = true;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 문구를 변경할 수 있는 확인 버튼 콜백과 닫기(취소) 버튼 콜백이 있는 두개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction">확인 콜백</param>
  /// <param name="closeFunction">닫기(취소) 콜백</param>
  public void Show(string message, System.Action oKFunction, System.Action closeFunction, string okBtnText)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = okBtnText;
    // Only the OK label is custom here; the cancel label stays localised.
    newMsg.m_CloseBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_CANCEL);
    newMsg.m_OKFunction = oKFunction;
    newMsg.m_HideFunction = closeFunction;
    newMsg.m_bTwoBtn = true;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 문구를 변경할 수 있는 확인 버튼 콜백과 닫기(취소) 버튼 콜백에 파라미터가 있는 두개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction1">확인 콜백</param>
  /// <param name="obj">확인 콜백 파라미터</param>
  /// <param name="closeFunction">닫기(취소) 콜백</param>
  public void Show(string message, System.Action<object> oKFunction1, System.Object obj, System.Action closeFunction, string okBtnText)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = okBtnText;
    newMsg.m_CloseBtnText = ClassSingleton<LanguageManager>.Instance.Get(ETextCode.CN_POPUPMESSAGE_CANCEL);
    newMsg.m_OKFunction1 = oKFunction1;
    newMsg.m_CallbackObj = obj;
    newMsg.m_HideFunction = closeFunction;
    newMsg.m_bTwoBtn = true;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 문구와 닫기(취소) 버튼 문구를 변경할 수 있는 확인 버튼 콜백과 닫기(취소) 버튼 콜백이 있는 두개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction">확인 콜백</param>
  /// <param name="closeFunction">닫기(취소) 콜백</param>
  public void Show(string message, System.Action oKFunction, System.Action closeFunction, string okBtnText, string closeBtnText)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = okBtnText;
    newMsg.m_CloseBtnText = closeBtnText;
    newMsg.m_OKFunction = oKFunction;
    newMsg.m_HideFunction = closeFunction;
    newMsg.m_bTwoBtn = true;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }

  /// <summary>
  /// 확인 버튼 문구와 닫기(취소) 버튼 문구를 변경할 수 있는 확인 버튼 콜백과 닫기(취소) 버튼 콜백에 파라미터가 있는 두개 버튼 메시지박스
  /// </summary>
  /// <param name="message">출력할 메시지</param>
  /// <param name="oKFunction1">확인 콜백</param>
  /// <param name="obj">확인 콜백 파라미터</param>
  /// <param name="closeFunction">닫기(취소) 콜백</param>
  public void Show(string message, System.Action<object> oKFunction1, System.Object obj, System.Action closeFunction, string okBtnText, string closeBtnText)
  {
    Message newMsg = new Message();
    newMsg.m_Message = message;
    newMsg.m_OKBtnText = okBtnText;
    newMsg.m_CloseBtnText = closeBtnText;
    newMsg.m_OKFunction1 = oKFunction1;
    newMsg.m_CallbackObj = obj;
    newMsg.m_HideFunction = closeFunction;
    newMsg.m_bTwoBtn = true;
    m_MsgQueue.Enqueue(newMsg);

    this.Regist(true, false);
  }
  #endregion

  #region Button
  /// <summary>
  /// 확인 버튼 동작
  /// </summary>
  public void OnOk()
  {
    // Removes the shown message before its callbacks run, so a callback that queues a new prompt
    // is not confused with this one.
    Message cur = m_MsgQueue.Dequeue();

    // Both callback kinds are checked. Each overload sets only one, but if both were set they
    // would run in this order.
    if (null != cur.m_OKFunction) {
      cur.m_OKFunction();
    }

    if (null != cur.m_OKFunction1) {
      cur.m_OKFunction1(cur.m_CallbackObj);
    }

    Close();
  }

  /// <summary>
  /// 닫기(취소) 버튼 동작
  /// </summary>
  public void Hide()
  {
    // Same dequeue-first order as OnOk.
    Message cur = m_MsgQueue.Dequeue();

    if (null != cur.m_HideFunction) {
      cur.m_HideFunction();
    }

    // A one-button message has no cancel meaning, so closing it any other way still runs the OK
    // callbacks. Callers get their follow-up however the box is dismissed.
    if (false == cur.m_bTwoBtn) {
      if (null != cur.m_OKFunction) {
        cur.m_OKFunction();
      }

      if (null != cur.m_OKFunction1) {
        cur.m_OKFunction1(cur.m_CallbackObj);
      }
    }

    Close();
  }

  /// <summary>
  /// 백버튼 대응
  /// </summary>
  public void OnBackBtn()
  {
    // The back button acts exactly like Hide. It also dequeues, so it must only fire while a
    // message is showing, or the queue is empty and Dequeue throws.
    Message cur = m_MsgQueue.Dequeue();

    if (null != cur.m_HideFunction) {
      cur.m_HideFunction();
    }

    if (false == cur.m_bTwoBtn) {
      if (null != cur.m_OKFunction) {
        cur.m_OKFunction();
      }

      if (null != cur.m_OKFunction1) {
        cur.m_OKFunction1(cur.m_CallbackObj);
      }
    }

    Close();
  }
  #endregion
}
