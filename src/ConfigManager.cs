using System.Collections.Generic;
using System;

/// <summary>
/// 数据管理器.
/// </summary>
[Serializable]
public class ConfigManager : Singleton<ConfigManager>
{
    /// <summary>
    /// 数据表.
    /// </summary>
    protected Dictionary<ConfigType, Config> mConfigs;
    /// <summary>
    /// 构造函数.
    /// </summary>
    public ConfigManager()
    {
        mConfigs = new Dictionary<ConfigType, Config>();
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    /// <returns>是否成功.</returns>
    public virtual bool Initialize()
    {
        // Only the JS loader is registered, and Add throws if Initialize runs twice without
        // Terminate in between.
        Config _js = new ConfigJS();
        mConfigs.Add(ConfigType.JS, _js);

        return true;
    }

    /// <summary>
    /// 终结.
    /// </summary>
    /// <returns>是否成功.</returns>
    public virtual bool Terminate()
    {
        // After clearing, every lookup returns null until Initialize registers loaders again.
        mConfigs.Clear();
        return true;
    }

    /// <summary>
    /// 取得浮点数据.
    /// </summary>
    /// <returns>浮点数据,未获取成功时为null.</returns>
    /// <param name="key">Key.</param>
    /// <param name="file">File.</param>
    public virtual CDFloat GetCDFloat(string key, string file)
    {
        // The file name selects the loader, and the same file name is passed on so the loader can
        // find the data inside it.
        ConfigType _tp = GetConfigType(file);
        if (mConfigs.ContainsKey(_tp))
        {
            return mConfigs[_tp].GetCDFloat(key, file);
        }
        else
        {
            // Null means no loader for this file type, for example before Initialize or after
            // Terminate.
            return null;
        }
    }

    /// <summary>
    /// 取得字符串数据.
    /// </summary>
    /// <returns>字符串数据,未获取成功时为null.</returns>
    /// <param name="key">Key.</param>
    /// <param name="file">File.</param>
    public virtual CDString GetCDString(string key, string file)
    {
        ConfigType _tp = GetConfigType(file);
        if (mConfigs.ContainsKey(_tp))
        {
            return mConfigs[_tp].GetCDString(key, file);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得表数据.
    /// </summary>
    /// <returns>表数据,未获取成功时为null.</returns>
    /// <param name="key">Key.</param>
    /// <param name="file">File.</param>
    public virtual CDTable GetCDTable(string key, string file)
    {
        ConfigType _tp = GetConfigType(file);
        if (mConfigs.ContainsKey(_tp))
        {
            return mConfigs[_tp].GetCDTable(key, file);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得数组数据.
    /// </summary>
    /// <returns>数组数据,未获取成功时为null.</returns>
    /// <param name="key">Key.</param>
    /// <param name="file">File.</param>
    public virtual CDArray GetCDArray(string key, string file)
    {
        ConfigType _tp = GetConfigType(file);
        if (mConfigs.ContainsKey(_tp))
        {
            return mConfigs[_tp].GetCDArray(key, file);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// 取得文件类型.
    /// </summary>
    /// <returns>文件类型.</returns>
    /// <param name="file">File.</param>
    protected virtual ConfigType GetConfigType(string file)
    {
        // Every file maps to JS whatever its name, so all requests go to the single registered
        // loader.
        return ConfigType.JS;
    }
}
