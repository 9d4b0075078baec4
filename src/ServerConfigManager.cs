using System.Collections.Generic;
using System.Globalization;
using System.Linq;

/// <summary>
/// The server's settings, which come with the template data.
/// </summary>
public class ServerConfigManager
{
    private static ServerConfigManager m_instance;

    public static ServerConfigManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ServerConfigManager();
            }
            return m_instance;
        }
    }

    public ServerConfig FindServerConfig(string key)
    {
        return ModelManager.Instance.AllItemTemplate.ServerConfigs.FirstOrDefault(c => c.Key == key);
    }

    /// <summary>
    /// The power the disciple needs for each further skill slot (Disciple_Skill_RequestPower, split by ',').
    /// </summary>
    public List<double> FindDisciple_Skill_RequestPower()
    {
        return FindServerConfig("Disciple_Skill_RequestPower").Value.Split(',').Select(p => double.Parse(p, CultureInfo.InvariantCulture)).ToList();
    }
}
