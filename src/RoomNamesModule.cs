/*
 * Loads a table of room names from names.xml and, while the Enabled setting is on, shows the
 * matching name in a bottom-right tooltip each time the player moves into another room. Load fills
 * the table before hooking the transition handler, and Unload unhooks it.
 */
using System;
using System.Collections.Generic;
using Celeste.Mod;

namespace Celeste.Mod.RoomNames {
    public class RoomNamesModule : EverestModule {
        public static RoomNamesModule Instance { get; private set; }

        public override Type SettingsType => typeof(RoomNamesModuleSettings);
        public static RoomNamesModuleSettings Settings => (RoomNamesModuleSettings) Instance._Settings;

        public override Type SessionType => typeof(RoomNamesModuleSession);
        public static RoomNamesModuleSession Session => (RoomNamesModuleSession) Instance._Session;

        /// <summary>
        /// The outer key comes from toLevelKey, e.g. "1Normal", and the inner map goes from a
        /// room's LevelData name to its display name.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> names = new Dictionary<string, Dictionary<string, string>>();

        public RoomNamesModule() {
            Instance = this;
        }

        private void showNameTooltip(string levelKey, LevelData levelData) {
            var roomName = levelData.Name;

            // Chapters or rooms missing from the XML show nothing.
            if (names.ContainsKey(levelKey)) {
                if (names[levelKey].ContainsKey(roomName)) {
                    TooltipBottomRight.Show(names[levelKey][roomName]);
                }
            }
        }

        private string toLevelKey(int level, string side) {
            // Joins the values with no separator, so level 1 with side "Normal" gives "1Normal".
            // The side attribute in the XML must match AreaMode.ToString exactly.
            return level + side;
        }

        private void onTransitionTo(Level level, LevelData next, Microsoft.Xna.Framework.Vector2 direction) {
            if (Settings.Enabled) {
                var levelKey = toLevelKey(level.Session.Area.GetRelativeIndex(), level.Session.Area.Mode.ToString());
                showNameTooltip(levelKey, next);
            }
        }

        public override void Load() {
            var doc = new System.Xml.XmlDocument();
            doc.XmlResolver = null;
            // Each child of the names element needs id and side attributes, and each of its
            // children needs id and name attributes.
            doc.Load("names.xml");
            var root = doc["names"];

            foreach (System.Xml.XmlNode levelNode in root) {
                var level = int.Parse(levelNode.Attributes["id"].InnerText);
                var side = levelNode.Attributes["side"].InnerText;

                var key = toLevelKey(level, side);

                // Dictionary.Add throws on a repeated id/side pair or a repeated room id.
                names.Add(key, new Dictionary<string, string>());

                foreach (System.Xml.XmlNode room in levelNode) {
                    names[key].Add(room.Attributes["id"].InnerText, room.Attributes["name"].InnerText);
                }
            }

            Everest.Events.Level.OnTransitionTo += onTransitionTo;
        }

        public override void Unload() {
            Everest.Events.Level.OnTransitionTo -= onTransitionTo;

        }
    }
}
