/// <summary>
/// Callback shape for queueing a socket message by id, action and payload.
/// </summary>
delegate void SocketQueue (string msgId, string action, object payload);
