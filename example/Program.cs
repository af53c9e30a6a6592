// Plays the host's part: loads the module, then enters each room. Arguments: on|off CHAPTER SIDE ROOM...
using System;
using Celeste;
using Celeste.Mod;
using Celeste.Mod.RoomNames;
using Microsoft.Xna.Framework;
using Monocle;

var module = new RoomNamesModule();
module._Settings = (EverestModuleSettings) Activator.CreateInstance(module.SettingsType);
module._Session = (EverestModuleSession) Activator.CreateInstance(module.SessionType);
RoomNamesModule.Settings.Enabled = args[0] == "on";
module.Load();

var level = new Level { Session = new Session { Area = new AreaKey { ID = int.Parse(args[1]), Mode = Enum.Parse<AreaMode>(args[2]) } } };
Engine.Scene = level;
Engine.RawDeltaTime = 0.1f;
var rooms = args[3..];
for (var i = 0; i < rooms.Length; i++) {
    Console.WriteLine($"Entering {rooms[i]}");
    Everest.Events.Level.TransitionTo(level, new LevelData { Name = rooms[i] }, Vector2.UnitX);
    // One second a room; after the last, until no tooltip is left.
    for (var frame = 0; frame < 10 || (i == rooms.Length - 1 && level.Entities.Count > 0); frame++) {
        level.Update();
        level.Render();
    }
}
module.Unload();
