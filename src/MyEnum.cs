using ZFrameWork;
using UnityEngine;

/// <summary>
/// 行动类型
/// </summary>
public enum ActionType
{
    /// <summary>
    /// Null is implicitly 0. Values from 100 are enemy behaviours; lower values create scene
    /// entities.
    /// </summary>
    Null,
    //初始化场景
    GenerateScene = 1,
    //生成敌人
    GenerateEnemy = 2,
    //生成炸弹
    GenerateBomb = 3,
    //生成人质
    GenerateHostage = 4,
    //初始化新的分支节点
    GenerateCheckPoint = 5,

    /// <summary>
    /// 敌方可控制行为1 仅限敌方脚本
    /// </summary>
    //主动射击
    EnemyShoot = 100,
    /// <summary>
    /// 敌方可控制行为2
    /// </summary>
    //设置场景时间缩放
    ControTimeScale = 101,
    //播放动作
    PlayMotion = 102,
    //启用射击行为
    EnableShoot = 103,
    //禁用射击行为
    UnableShoot = 104,
    //设置速度
    SetVelocity = 105
}

/// <summary>
/// 地图进行状态
/// </summary>
public enum MapStatus
{
    /// <summary>
    /// Each comment here describes the member above it. HoldGunType follows the same layout.
    /// </summary>
    Wait,
    //等待进入
    Playing,
    //正在进行
    Balance,
    //结算中
    Pause
    //暂停中
}

public enum EnemyType
{
    //普通怪物
    Normal = 0,
    //大BOSS
    Boss = 1
}

public enum HoldGunType
{
    Left,
    //左手持枪
    Right,
    //右手持枪
    LeftAndRight
    //双手持枪
}

public enum RangeType
{
    //正方形
    Square,
    //扇形
    Sector
}

public enum EntityType
{
    /// <summary>
    /// 场景类型 用于初始化一个场景
    /// </summary>
    Scene = 0,

    /// <summary>
    /// 炸弹类实体
    /// </summary>
    Bomb = 1,

    /// <summary>
    /// 章节类实体 消灭场景中所有敌人才可以走到下一个场景
    /// </summary>
    CheckPoint = 2,

    //敌方
    Enemy = 10,

    //人质
    Hostage = 20,

    //子弹
    Bullet = 30,

    //枪械
    Gun = 40,

    //英雄人物
    Hero = 100
}
