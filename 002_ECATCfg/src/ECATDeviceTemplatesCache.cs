using System;
using System.Collections.Generic;
using System.Linq;

namespace ECATCfg
{
    /// <summary>
    /// The device templates a factory has loaded, keyed by their file name relative to the
    /// catalog path, so that each PCT file is read once.
    /// </summary>
    class ECATDeviceTemplatesCache
    {
        readonly ECATFactory m_factory;
        readonly Dictionary<string, ECATDeviceTemplate> m_templates = new Dictionary<string, ECATDeviceTemplate>(StringComparer.OrdinalIgnoreCase);

        internal ECATDeviceTemplatesCache(ECATFactory factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// The cached template of fileName, read from the catalog on first use.
        /// </summary>
        internal ECATDeviceTemplate LoadDeviceTemplate(string fileName)
        {
            ECATDeviceTemplate template;
            if (!m_templates.TryGetValue(fileName, out template))
            {
                template = new ECATDeviceTemplate(m_factory, fileName);
                m_templates.Add(fileName, template);
            }
            return template;
        }

        internal void Reset()
        {
            m_templates.Clear();
        }

        internal string[] GetLoadedTemplatesFileNames()
        {
            return m_templates.Values.Select(item => item.FileName).ToArray();
        }

        internal string[] GetLoadedTemplatesDeviceIDs()
        {
            return m_templates.Values.Select(item => item.DeviceID).ToArray();
        }

        internal ECATDeviceTemplate[] GetTemplatesList()
        {
            return m_templates.Values.ToArray();
        }

        internal void UnloadTemplate(ECATDeviceTemplate template)
        {
            m_templates.Remove(template.FileName);
        }
    }
}
