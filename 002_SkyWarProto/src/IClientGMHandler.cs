using UnityEngine;


/// <summary>
/// 用来处理客户端的GM命令的接口，特定的GM命令会通过此接口反射到该处理器
/// </summary>
public interface IClientGMHandler
{
	/// <summary>
	/// 设置的Command
	/// </summary>
	/// <returns></returns>
	string GetCmd();
	/// <summary>
	/// 处理命令并将结果返回
	/// </summary>
	/// <param name="parameters"></param>
	/// <returns></returns>
	GMCmdResult HandleGMCommand(params string[] parameters);
}
