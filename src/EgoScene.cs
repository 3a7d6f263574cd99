using UnityEngine;

/// <summary>
/// EgoScene
/// 场景继承自screen
/// </summary>
public class EgoScene : EgoScreen
{

}
