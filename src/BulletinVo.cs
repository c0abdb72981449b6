/*
 * Plain data holder for a bulletin: its content text, priority and circle value.
 */
using LuaInterface;
using UnityEngine;

public class BulletinVo
{
    
    public string content;
    public int priority;
    public int circle;

    
}
