// Stands in for CommonLibrary's BaseSettings, which can't be had: written from its callers in src/.
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CommonLibrary.BaseClasses
{
    /// <summary>
    /// One instance per settings type, kept as XML in the user's application-data folder. A new
    /// instance takes each property's [DefaultValue]; a saved file overrides what it holds.
    /// </summary>
    public abstract class BaseSettings<T> where T : BaseSettings<T>, new()
    {
        private static T instance;
        private readonly string fileName;

        protected BaseSettings(string fileName)
        {
            this.fileName = string.IsNullOrEmpty(fileName) ? typeof(T).Name + ".xml" : fileName;

            foreach (PropertyInfo property in GetType().GetProperties())
            {
                DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute));
                if (defaultValue != null && property.CanWrite)
                {
                    property.SetValue(this, defaultValue.Value, null);
                }
            }
        }

        public static T GetSettings()
        {
            if (instance == null)
            {
                T settings = new T();
                string path = settings.FilePath;
                if (File.Exists(path))
                {
                    using (FileStream stream = File.OpenRead(path))
                    {
                        settings = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
                instance = settings;
            }
            return instance;
        }

        public void Save()
        {
            Directory.CreateDirectory(SettingsFolder.Path);
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, this);
            }
        }

        private string FilePath
        {
            get { return System.IO.Path.Combine(SettingsFolder.Path, fileName); }
        }
    }

    /// <summary>
    /// The program's folder under the user's application data, shared by the settings and the log.
    /// </summary>
    internal static class SettingsFolder
    {
        internal static string Path
        {
            get { return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Application.ProductName); }
        }
    }
}
