using UnityEngine;
using System.Runtime.InteropServices;  // （C# 调用 c函数）


public class IAD : MonoBehaviour
{
}
