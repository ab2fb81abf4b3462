using UnityEngine;

//事件回调
public delegate void EventCallback(object param);
