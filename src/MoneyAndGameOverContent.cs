using UnityEngine;

/// <summary>
/// 游戏失败提示文本类
/// </summary>
class MoneyAndGameOverContent
{
    public string content;
    public int money;
}
