/*
 * Queues UEMsg objects and on each Tick passes every queued message, oldest first, to the
 * UEGameRun given at construction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//游戏中的消息管理模块

public class UEMessageManager
{
    protected UEGameRun gameRun;
    protected Queue<UEMsg> msgQueue;

    public UEMessageManager(UEGameRun gameRun)
    {
        this.gameRun = gameRun;
        msgQueue = new Queue<UEMsg>();
    }

    public bool Tick(uint dwDeltaTime)
    {
        // Count is rechecked on each pass, so messages added during ProcessMessage are handled in
        // the same Tick.
        while (msgQueue.Count != 0)
        {
            UEMsg msg = msgQueue.Dequeue();
            gameRun.ProcessMessage(msg);
        }
        return true ;
    }

    public void AddMessage(UEMsg msg)
    {
        msgQueue.Enqueue(msg);
    }

    public void Release()
    {
        msgQueue.Clear ();
    }
}
