/*
 * Runs the room-name module against the stubbed engine and reads what it draws from the console.
 * Each test writes names.xml into a fresh temporary directory and loads the module. The enter
 * helper then raises the room-change event and steps the shared level frame by frame, returning
 * one output line per drawn frame. The tests check which rooms and sides draw a name, what happens
 * on bad files and after Unload, and where the tooltip sits and how its alpha changes over time.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Monocle;
using Xunit;

namespace Celeste.Mod.RoomNames.Tests {
    public class RoomNamesModuleTests : IDisposable {
        private readonly RoomNamesModule module = new RoomNamesModule();
        private readonly StringWriter output = new StringWriter();
        private Level level;

        public RoomNamesModuleTests() {
            module._Settings = new RoomNamesModuleSettings { Enabled = true };
            Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
            Console.SetOut(output);
            Engine.RawDeltaTime = 0.1f;
        }

        /// <summary>
        /// Unload also runs after a failed Load and after a test has already unloaded, so repeated
        /// Unload must be harmless.
        /// </summary>
        public void Dispose() => module.Unload();

        /// <summary>
        /// The default file names two rooms of level 1 on the Normal side.
        /// </summary>
        private void load(string levels = "<level id='1' side='Normal'><room id='a-00' name='Crossing'/><room id='a-01' name='Chasm'/></level>") {
            File.WriteAllText("names.xml", "<names>" + levels + "</names>");
            module.Load();
        }

        private string[] enter(string room, AreaMode side = AreaMode.Normal, int frames = 1) {
            // The level is built once per test and reused, so a second room change hits the same
            // scene and entities.
            Engine.Scene = level ??= new Level { Session = new Session { Area = new AreaKey { ID = 1, Mode = side } } };
            Everest.Events.Level.TransitionTo(level, new LevelData { Name = room }, Vector2.UnitX);
            // Cleared after the transition, so only the frames stepped below are counted.
            output.GetStringBuilder().Clear();
            for (var frame = 0; frame < frames; frame++) {
                level.Update();
                level.Render();
            }
            return output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void EnteringNamedRoomsShowsOnlyTheNewestName() {
            load();
            Assert.StartsWith("Crossing at", Assert.Single(enter("a-00")));
            Assert.StartsWith("Chasm at", Assert.Single(enter("a-01")));
            // The first tooltip is gone once the second room is entered.
            Assert.Single(level.Entities);
        }

        [Theory]
        [InlineData(false, AreaMode.Normal, "a-00")]
        [InlineData(true, AreaMode.Normal, "nowhere")]
        [InlineData(true, AreaMode.CSide, "a-00")]
        public void NothingIsDrawnWithoutANameForThatRoomAndSide(bool enabled, AreaMode side, string room) {
            // Set before Load. The rows cover the module being disabled, a room that has no name,
            // and a side that has no names.
            RoomNamesModule.Settings.Enabled = enabled;
            load();
            Assert.Empty(enter(room, side));
        }

        [Theory]
        [InlineData("<level id='one' side='Normal'/>")]
        [InlineData("<level id='1' side='Normal'><room id='a-00' name='A'/><room id='a-00' name='B'/></level>")]
        public void BadNamesFileThrowsAndLeavesNoHandler(string levels) {
            Assert.ThrowsAny<Exception>(() => load(levels));
            // After the failed load, no handler is left to react to the room change.
            Assert.Empty(enter("a-00"));
        }

        [Fact]
        public void NothingIsDrawnAfterUnload() {
            load();
            module.Unload();
            Assert.Empty(enter("a-00"));
        }

        [Fact]
        public void TooltipSitsBottomRightFadesInHoldsAndFadesOut() {
            load();
            // At 0.1 seconds a frame, 30 frames cover three seconds.
            var lines = enter("a-00", frames: 30);
            // 1920 - 8 * 30 - 12.5, 1080 - 60 - 12.5
            Assert.All(lines, line => Assert.StartsWith("Crossing at (1667.5, 1007.5)", line));
            // The alpha is the third-from-last space-separated token of each line.
            var alphas = lines.Select(line => float.Parse(line.Split(' ')[^3])).ToArray();
            // 0.71 and 0.29 match Ease.SineOut(0.5) and Ease.SineIn(0.5), rounded.
            Assert.Equal(new[] { 0.71f, 1f }, alphas[..2]);
            // The range allows for float drift in how many frames hold full alpha.
            Assert.InRange(alphas.Count(alpha => alpha == 1f), 10, 12);
            Assert.Equal(new[] { 1f, 0.29f, 0f }, alphas[^3..]);
            Assert.EndsWith("outline 0.35", lines[0]);
            // Once faded out, the tooltip has removed itself from the level.
            Assert.Empty(level.Entities);
        }
    }
}
