/// <summary>
/// Holds the game manager's state enum and the shared delegate types for callbacks, network
/// messages, loading progress, message boxes and animations. None of them carries behaviour, and
/// any method with a matching signature can be passed.
/// </summary>
public enum enGameMgrState
{
    Unknown = 0,
    Download = 1,
    Loading = 2,
    Hall = 3,
    Game = 4
}

/// <summary>
/// The Callback overloads differ only by generic arity, from zero to three arguments.
/// </summary>
public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);

public delegate void HttpRequest(string res);
public delegate void ProcessNetMessage(NetMsg msg);
public delegate void ProcessNetErrorMessage(string errorCode);
public delegate void HttpReqCallback<T>(T t);
public delegate void DealCallBack();
public delegate void LoginCallBack();

public delegate void LoadingProgress(int percent, string msg);
public delegate void ZipFileCallback();
public delegate void UpdateMeDataCallback();
public delegate void ResultViewCallback();
public delegate void MessageBoxLeftBtnCallback();
public delegate void MessageBoxRightBtnCallback();
public delegate void MessageBoxMiddleBtnCallback();
public delegate void ChatCompleteCallback();
public delegate void WaitingViewCallBack();
public delegate void AnimationEndCallBack();
public delegate void ParticleAutoDestroyCallBack();
public delegate void UpdateCallBack();
public delegate void ProtocolCallBack();
public delegate void LoadNativeCfgCallBack();
