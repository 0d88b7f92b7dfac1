// Stand-in for Selmo.Core's project model: the panel's project, read from an XML project file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;

namespace Selmo.Core
{
    public enum SelmoStudioHmiWindowMode
    {
        FullScreen,
        Windowed
    }

    public enum SelmoCreatorTargetSystemCommunication
    {
        ADS,
        OPC_UA
    }

    public class SelmoCreatorTargetSystem
    {
        public SelmoCreatorTargetSystemCommunication CommunicationType { get; set; }
    }

    public class SelmoCreatorGenerationSettings
    {
        public SelmoStudioHmiWindowMode WindowMode { get; set; }

        public bool EnableWebView { get; set; }

        public string WebViewButtonTitle { get; set; }

        public SelmoCreatorTargetSystem TargetSystem { get; set; } = new SelmoCreatorTargetSystem();
    }

    public class SelmoCreatorSequence
    {
        public string Name { get; set; }

        public string SequenceGvlHmiName { get; set; }
    }

    public class SelmoCreatorHwZone
    {
        public string Name { get; set; }

        public List<SelmoCreatorSequence> Sequences { get; set; } = new List<SelmoCreatorSequence>();
    }

    /// <summary>
    /// A process set value of the plant: a PLC variable by path, of the .NET type DataType.
    /// </summary>
    public class SelmoCreatorParameter
    {
        public string Name { get; set; }

        public string Path { get; set; }

        public string DataType { get; set; }

        [XmlIgnore]
        public Type Type => Type.GetType(DataType, true);

        /// <summary>
        /// The value of a PLC variable of this type that was never written.
        /// </summary>
        [XmlIgnore]
        public object Default => Type.IsValueType ? Activator.CreateInstance(Type) : null;

        /// <summary>
        /// The value that text stands for; throws when it is not one of DataType.
        /// </summary>
        public object Parse(string text)
        {
            return Convert.ChangeType(text, Type, CultureInfo.InvariantCulture);
        }
    }

    public class SelmoCreatorPlant
    {
        public List<SelmoCreatorHwZone> HwZones { get; set; } = new List<SelmoCreatorHwZone>();

        public List<SelmoCreatorParameter> Parameters { get; set; } = new List<SelmoCreatorParameter>();
    }

    public class SelmoCreatorProject
    {
        public string ProjectName { get; set; }

        public SelmoCreatorGenerationSettings GenerationSettings { get; set; } = new SelmoCreatorGenerationSettings();

        public List<SelmoCreatorPlant> SelmoCreatorPlants { get; set; } = new List<SelmoCreatorPlant>();
    }

    public static class SelmoCreatorProjectHandler
    {
        public static SelmoCreatorProject LoadedProject { get; private set; }

        public static void LoadProject(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                LoadedProject = (SelmoCreatorProject)new XmlSerializer(typeof(SelmoCreatorProject)).Deserialize(stream);
            }
        }
    }
}
