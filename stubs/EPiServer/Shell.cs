// Stand-in for the EPiServer dashboard's gadget attributes and shared texts: the dashboard itself is not rebuilt.
using System;

namespace EPiServer.Shell.Gadgets
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GadgetAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class GadgetActionAttribute : Attribute
    {
        public GadgetActionAttribute(Contracts.ActionType actionType)
        {
            ActionType = actionType;
        }

        public Contracts.ActionType ActionType { get; private set; }

        public string TextResourceKey { get; set; }

        public Type ResourceType { get; set; }
    }
}

namespace EPiServer.Shell.Gadgets.Contracts
{
    public enum ActionType
    {
        Settings
    }
}

namespace EPiServer.Shell.UI.Views.Shared
{
    public static class SharedResources
    {
        /// <summary>
        /// Gives a fixed English text in this stub, where EPiServer gives a localized one.
        /// </summary>
        public static string Edit
        {
            get { return "Edit"; }
        }
    }
}
