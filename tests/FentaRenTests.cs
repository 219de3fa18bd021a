/*
 * Plays the FentaRen scene through Scene. The extra text builds the objects the script uses
 * (object, set, asset, with @Name referring to another object). The script then drives the pointer
 * with down, move, up, tap and Drag, lets time pass with wait, invokes members with call and
 * prints state with show. Each shown line gives active state, position, an optional rotation, the
 * parent and extras such as sound, sprite or animator. The tests assert on those lines and on
 * logged analytics. The string constants are reusable setups that tests append to their extra
 * text.
 */
using Xunit;
using static Tests.Run;

namespace Tests
{
    public class FentaRenTests
    {
        private const string Body = "Room/Fireman/Body/";
        /// <summary>
        /// A pickable item at (3, 0) with a 0.5 box, so drags that start at "3 0" grab it.
        /// </summary>
        private const string Cup = "object Room/Cup IOSimple\nset Room/Cup Transform.localPosition 3,0,2.5\nset Room/Cup BoxCollider2D.size 0.5,0.5\n";
        /// <summary>
        /// A bin at (6, -3) and a separate lid at (6, 2). Tests drag the lid onto the bin to close
        /// it and lift it off to open it again.
        /// </summary>
        private const string Bin = "object Room/Bin IODustbin\nset Room/Bin Transform.localPosition 6,-3,3\nset Room/Bin BoxCollider2D.size 1.5,1.5\n"
            + "set Room/Bin IODustbin.baseLine 0,0.75,-0.1\nobject Room/Lid IODustbinTop\nset Room/Lid Transform.localPosition 6,2,3\nset Room/Lid BoxCollider2D.size 1.6,0.3\n";
        private const string Glass = "object Room/Glass IOLiquidCarrier\nset Room/Glass Transform.localPosition -3,-3,2\nset Room/Glass BoxCollider2D.size 0.5,0.8\n"
            + "object Room/Glass/filler SpriteRenderer\n";
        /// <summary>
        /// The orange liquidColor (1, 0.5, 0, 1) set here is the colour the glass filler must take
        /// when this bottle pours.
        /// </summary>
        private const string Bottle = "object Waterfall\nasset waterfall Waterfall\nobject Room/Bottle IORotateBottle\nset Room/Bottle Transform.localPosition 2,2,2\n"
            + "set Room/Bottle BoxCollider2D.size 0.4,1\nset Room/Bottle IORotateBottle.lidPosition 0,0.6,0\nset Room/Bottle IORotateBottle.liquidColor 1,0.5,0,1\n";
        /// <summary>
        /// Copy is a template registered as an asset and handed to the spawner at (2, 3) by
        /// reference; pressing the spawner makes a Copy(Clone).
        /// </summary>
        private const string Spawner = "object Copy IOSwapnObj\nset Copy BoxCollider2D.size 0.5,0.5\nasset Copy Copy\n"
            + "object Room/Spawner IOTapSwapner\nset Room/Spawner Transform.localPosition 2,3,3\nset Room/Spawner IOTapSwapner.swapnObj @Copy\n";

        private static string Play(string script, string extra = "") => Scene("FentaRen", script, extra);

        [Fact]
        public void DroppedItemsStayInTheRoomAndAcceptedDropsAreLogged()
        {
            // A drop at (7.9, -4.9) ends 0.15 in on each axis, at (7.75, -4.75). The second drag
            // starts from there and lands the cup at the chair's rest point (-2, -1.75), not at
            // the drop point (-2, -2.5).
            string output = Play(Drag("3 0", "7.9 -4.9") + "show Room/Cup\n" + Drag("7.75 -4.75", "-2 -2.5") + "show Room/Cup\n", Cup);
            Assert.Contains("Room/Cup: active at (7.75, -4.75, 1.00) in scene", output);
            Assert.Contains("Analytics: FentaRen: Cup | handled by | Chair (FentaRen.Core.Enitites.IOChair)", output);
            Assert.EndsWith("Room/Cup: active at (-2.00, -1.75, 2.90) in Chair\n", output);
        }

        [Fact]
        public void CharacterSwingsBlinksAndSitsOnAChair()
        {
            // The eyes are closed 0.05 s in and open half a second later. The character is then
            // pressed at (-6, -2), swung and set on the chair. Held objects show z near -45.
            string output = Play("wait 0.05\nshow \"" + Body + "Head/Face/Eyes/Closed State\"\nwait 0.5\nshow \"" + Body + "Head/Face/Eyes/Open State\"\n"
                + "down -6 -2\nmove -7 -2\nwait 0.1\nshow \"" + Body + "Hands/Left/Empty State\"\nmove -2 -2\nwait 1\nup -2 -2\nwait 1\n"
                + "show Room/Fireman\nshow \"" + Body + "Torso/Sit State\"\n", "set Room/Fireman Puppet.maxRotation 60\n");
            Assert.Contains("Eyes/Closed State: active", output);
            Assert.Contains("Eyes/Open State: active", output);
            Assert.Contains("Analytics: FentaRen: Character_Selected | Name | Fireman", output);
            Assert.Contains("Left/Empty State: active at (-7.67, -2.00, -45.10) turned (-0.00, 0.00, 0.97) in Left", output);
            Assert.Contains("Room/Fireman: active at (-2.00, -0.50, 2.90) in Chair | sound Audio/character drop playing", output);
            Assert.Contains("Sit State: active", output);
        }

        [Fact]
        public void ChairForCharactersOnlyRefusesItems()
        {
            // With characterOnly set, the chair refuses the cup, which stays at the drop point in
            // the scene.
            string output = Play(Drag("3 0", "-2 -2.5") + "show Room/Cup\n", Cup + "set Room/Chair IOChair.characterOnly true\n");
            Assert.DoesNotContain("Cup handled By Chair", output);
            Assert.Contains("Room/Cup: active at (-2.00, -2.50, 3.25) in scene", output);
        }

        [Fact]
        public void HandHoldsAnItemAndIsEmptyAgainWhenItIsTaken()
        {
            string hand = Body + "Hands/Left/";
            // The hand turns to 341.99 degrees while the cup hovers over it. On release it takes
            // the cup into its Slot, and it returns to Empty State once the cup is dragged away.
            string output = Play("down 3 0\nmove -7 -2\nwait 1\nshow \"" + hand + "Empty State\"\nup -7 -2\nwait 1\nshow Room/Cup\nshow \"" + hand + "Holding State\"\n"
                + Drag("-7 -2", "0 -3") + "show \"" + hand + "Holding State\"\nshow \"" + hand + "Empty State\"\n", Cup);
            Assert.Contains("Empty State: active at (-7.00, -2.00, 1.90) turned (0.00, 0.00, 341.99) in Left", output);
            Assert.Contains("Analytics: FentaRen: Placed_On_Character | Name | Left | Entity | L_Hand | Object | Cup", output);
            Assert.Contains("Room/Cup: active at (-7.00, -2.00, 1.90) in Slot\nRoom/Fireman/Body/Hands/Left/Holding State: active", output);
            Assert.Contains("Holding State: inactive at (-7.00, -2.00, 1.90) in Left\nRoom/Fireman/Body/Hands/Left/Empty State: active", output);
        }

        [Fact]
        public void MouthOpensForAnEatableAndEatsIt()
        {
            string mouth = Body + "Head/Face/Mouth";
            string extra = "object Room/Apple IOEatable\nset Room/Apple Transform.localPosition 3,0,2.5\nset Room/Apple BoxCollider2D.size 0.5,0.5\n";
            // Hovering the apple over the mouth opens it and moving to (0, 0) closes it. Releasing
            // over the mouth plays the eating sound and animation and deactivates the apple.
            string output = Play("down 3 0\nmove -6 -1.4\nwait 1\nshow \"" + mouth + "/Open State\"\nmove 0 0\nwait 1\nshow \"" + mouth + "/Open State\"\n"
                + "move -6 -1.4\nwait 1\nup -6 -1.4\nwait 0.1\nshow " + mouth + "\nshow \"" + mouth + "/Eating Animation\"\nshow Room/Apple\n", extra);
            Assert.Contains("Mouth/Open State: active", output);
            Assert.Contains("Mouth/Open State: inactive", output);
            Assert.Contains("Mouth: active at (-6.00, -1.40, 1.85) in Face | sound Audio/eating playing", output);
            Assert.Contains("animator EatingAnimation\nRoom/Apple: inactive", output);
        }

        [Fact]
        public void BinDestroysCopiesReturnsTheBottleAndTakesNothingWhileClosed()
        {
            string extra = Bin + Spawner + Bottle + "set Room/Bottle IORotateBottle.isDustBin true\n"
                + "object Room/Tool IOTool\nset Room/Tool Transform.localPosition -3,2,2\nset Room/Tool BoxCollider2D.size 0.3,1\n"
                + "set Room/Tool IOTool.isDustBin true\nset Room/Tool IOTool.isNotCreated true\n";
            // The spawned copy is destroyed by the bin. The isDustBin bottle is hidden and back at
            // (2, 2, 2) 1.5 s later, and the isNotCreated tool is destroyed. With the lid on, the
            // bottle stays in the scene; after the lid is lifted, the bottle is taken again.
            string output = Play(Drag("2 3", "6 -3") + "show Room/Bin\nwait 0.1\nshow Room/Spawner/Copy(Clone)\n" + Drag("2 2", "6 -3") + "show Room/Bottle\n"
                + "wait 1.5\nshow Room/Bottle\n" + Drag("-3 2", "6 -3") + "show Room/Tool\n" + Drag("6 2", "6 -2.4") + "show Room/Lid\n"
                + Drag("2 2", "6 -3") + "show Room/Bottle\n" + Drag("6 -2.2", "6 2") + Drag("6 -3", "6 -2.9") + "show Room/Bottle\n", extra);
            Assert.Contains("Room/Bin: active at (6.00, -3.00, 3.00) in Room | sound Audio/trash playing\nRoom/Spawner/Copy(Clone): gone", output);
            Assert.Contains("Room/Bottle: inactive at (6.00, -3.00, -45.00) in scene\nRoom/Bottle: active at (2.00, 2.00, 2.00) in Room", output);
            Assert.Contains("Room/Tool: gone", output);
            Assert.Contains("Room/Lid: active at (6.00, -2.10, 2.89) in Bin\n", output);
            Assert.Contains("Room/Bottle: active at (6.00, -3.00, 2.46) in scene", output);
            Assert.EndsWith("Room/Bottle: inactive at (6.00, -1.90, -45.00) in scene\n", output);
        }

        [Fact]
        public void APressPassesTheBinThatRefusesItToTheItemBehind()
        {
            // The cup dropped on the bin stays in the scene. The next press at that point lies
            // inside both boxes and moves the cup, not the bin.
            string output = Play(Drag("3 0", "6 -2.6") + "show Room/Cup\n" + Drag("6 -2.6", "0 -3") + "show Room/Cup\n", Cup + Bin);
            Assert.Contains("Room/Cup: active at (6.00, -2.60, 3.15) in scene\n", output);
            Assert.EndsWith("Room/Cup: active at (0.00, -3.00, 2.75) in scene\n", output);
        }

        [Fact]
        public void PlateHoldsOneItemButStacksId18()
        {
            string extra = "object Room/Plate IOPlate\nset Room/Plate Transform.localPosition 0,-4,3\nset Room/Plate BoxCollider2D.size 1.6,0.4\n" + Cup
                + "object Room/Bun IOSimple\nset Room/Bun Transform.localPosition -2,2,2\nset Room/Bun BoxCollider2D.size 0.5,0.3\n"
                + "object Room/Bun2 IOSimple\nset Room/Bun2 Transform.localPosition -3,2,2\nset Room/Bun2 BoxCollider2D.size 0.5,0.3\n";
            // The plate with id 5 takes the cup, and the two buns with id 18 stack on it, each at
            // a smaller z. The last assertion shows the cup ending in the scene, not on the plate.
            string output = Play("set Room/Plate IOPlate.id 5\nset Room/Bun IOSimple.id 18\nset Room/Bun2 IOSimple.id 18\n" + Drag("3 0", "0 -3.8") + "show Room/Cup\n"
                + Drag("-2 2", "0.2 -3.7") + "show Room/Bun\n" + Drag("-3 2", "-0.2 -3.7") + "show Room/Bun2\n"
                + Drag("0 -3.6", "3 0") + Drag("3 0", "0 -3.8") + "show Room/Cup\n", extra);
            Assert.Contains("Room/Cup: active at (0.00, -3.75, 3.00) in Plate", output);
            Assert.Contains("Room/Bun: active at (0.20, -3.95, 2.81) in Plate", output);
            Assert.Contains("Room/Bun2: active at (-0.20, -3.95, 2.74) in Plate", output);
            Assert.EndsWith("Room/Cup: active at (0.00, -3.95, 1.80) in scene\n", output);
        }

        [Fact]
        public void CookingPotOnTheStoveCooksUntilTakenAway()
        {
            // On the stove the pot turns the stove sprite on and starts the cooking animation and
            // the looping sound; taking the pot off reverses both.
            string output = Play(Drag("0 2", "4 -1.2") + "show Room/Stove\nshow Room/Pot\n" + Drag("4 -0.7", "0 -3") + "show Room/Stove\nshow Room/Pot\n");
            Assert.Contains("Room/Stove: active at (4.00, -1.50, 3.00) in Room | sprite Sprites/stove_on\n"
                + "Room/Pot: active at (4.00, -0.70, 2.90) in Stove | animator CoockingPotAnimation | sound Audio/cooking looping", output);
            Assert.EndsWith("sprite Sprites/stove_off\nRoom/Pot: active at (0.00, -3.00, 2.70) in scene | animator Idle\n", output);
        }

        [Fact]
        public void StoveRefusesAPlate()
        {
            string extra = "object Room/Plate IOPlate\nset Room/Plate Transform.localPosition 0,-4,3\nset Room/Plate BoxCollider2D.size 1.6,0.4\n";
            // The refused plate stays at the drop point, and the stove stays off.
            string output = Play(Drag("0 -4", "4 -1.2") + "show Room/Plate\nshow Room/Stove\n", extra);
            Assert.DoesNotContain("Plate handled By Stove", output);
            Assert.EndsWith("Room/Plate: active at (4.00, -1.20, 4.60) in scene\nRoom/Stove: active at (4.00, -1.50, 3.00) in Room | sprite Sprites/stove_off\n", output);
        }

        [Fact]
        public void WaterTapRunsAndFillsAGlassUnderIt()
        {
            string extra = Glass + "object Room/Tap IOWaterTap\nset Room/Tap Transform.localPosition -3,-2.5,3\nset Room/Tap BoxCollider2D.size 1,1\nset Room/Tap IOWaterTap.isStatic true\nobject Room/Tap/water\n";
            // A tap at (-3, -2.3) hits the tap's 1 by 1 box around (-3, -2.5). After 1.2 s the
            // glass below is filled blue, and the second tap silences it.
            string output = Play("tap -3 -2.3\nwait 0.1\nshow Room/Tap\nshow Room/Tap/water\nwait 1.2\nshow Room/Glass/filler\ntap -3 -2.3\nwait 0.1\nshow Room/Tap\n", extra);
            Assert.Contains("Room/Tap: active at (-3.00, -2.50, 3.00) in Room | sound Audio/tap water edited looping\nRoom/Tap/water: active", output);
            Assert.Contains("Room/Glass/filler: active at (-3.00, -3.00, 2.00) in Glass | sprite none RGBA(0.000, 0.000, 1.000, 1.000)", output);
            Assert.EndsWith("Room/Tap: active at (-3.00, -2.50, 3.00) in Room\n", output);
        }

        [Fact]
        public void TurningTheTapOffFillsNothing()
        {
            string extra = Glass + "object Room/Tap IOWaterTap\nset Room/Tap Transform.localPosition 0,-2.5,3\nset Room/Tap BoxCollider2D.size 1,1\nset Room/Tap IOWaterTap.isStatic true\nobject Room/Tap/water\n";
            // The tap is turned off straight after the glass arrives, so 1.5 s later the filler is
            // still fully transparent.
            string output = Play("tap 0 -2.3\nwait 0.1\n" + Drag("-3 -3", "0 -2.5") + "tap 0 -2.3\nwait 1.5\nshow Room/Glass/filler\n", extra);
            Assert.EndsWith("in Glass | sprite none RGBA(0.000, 0.000, 0.000, 0.000)\n", output);
        }

        [Fact]
        public void BottlePoursIntoAGlassUnderItsNeck()
        {
            // Picking the bottle tilts it 20 degrees, and over the glass it tilts to 120, loops
            // the pour sound and fills the glass with liquidColor. On release it is set down at z
            // 2.08 with its sound object inactive.
            string output = Play("down 2 2\nwait 0.1\nshow Room/Bottle\nmove -2.8 -3.5\nwait 2\nshow Bottle\nshow Bottle/Sound\nshow Room/Glass/filler\n"
                + "up -2.8 -3.5\nwait 0.5\nshow Bottle\nshow Bottle/Sound\n", Glass + Bottle);
            Assert.Contains("Room/Bottle: active at (2.00, 2.00, -45.00) turned (-0.00, 0.00, 20.00) in scene", output);
            Assert.Contains("Bottle: active at (-2.80, -3.50, -45.00) turned (-0.00, 0.00, 120.00) in scene", output);
            Assert.Contains("in Bottle | sound Audio/WaterPour looping", output);
            Assert.Contains("Room/Glass/filler: active at (-3.00, -3.00, 2.00) in Glass | sprite none RGBA(1.000, 0.500, 0.000, 1.000)", output);
            Assert.Contains("Bottle: active at (-2.80, -3.50, 2.08) in scene\nBottle/Sound: inactive", output);
        }

        [Fact]
        public void ToolIsCarriedAtItsAngleAndSetDownUpright()
        {
            // The tool is carried turned 270 degrees; with onReleaseGetOrigPos it is unrotated
            // after release, at y -2.65.
            string extra = "object Room/Tool IOTool\nset Room/Tool Transform.localPosition -3,2,2\nset Room/Tool BoxCollider2D.size 0.3,1\nset Room/Tool IOTool.onReleaseGetOrigPos true\n";
            string output = Play("down -3 2\nmove 0 -3\nwait 1\nshow Room/Tool\nup 0 -3\nwait 1\nshow Room/Tool\n", extra);
            Assert.Contains("Room/Tool: active at (-0.00, -3.00, -45.00) turned (0.00, 0.00, 270.00) in scene", output);
            Assert.EndsWith("Room/Tool: active at (-0.00, -2.65, 2.85) in scene\n", output);
        }

        [Fact]
        public void SpawnerHandsANewCopyToTheFinger()
        {
            // Pressing the spawner gives a new Copy(Clone) that stays where it is released.
            string output = Play("down 2 3\nmove 0 -3\nwait 1\nshow Room/Spawner\nup 0 -3\nwait 1\nshow Copy(Clone)\n", Spawner);
            Assert.EndsWith("Copy(Clone): active at (0.00, -3.00, 2.75) in scene\n", output);
        }

        [Fact]
        public void TapsPlayAnimationsAndTheLadderAlternates()
        {
            string extra = "object Room/Bell IOTapOnAnimate\nset Room/Bell Transform.localPosition -3,3,4\nset Room/Bell IOTapOnAnimate.tapSound Audio/bell\n"
                + "object Room/Ladder TapOnRewind\nset Room/Ladder Transform.localPosition 0,3,4\nset Room/Ladder TapOnRewind.tapSound Audio/ladder\n";
            // ToStop keeps the bell's trigger but stops its sound, and the ladder's two taps play
            // Start, then Rewind.
            string output = Play("tap -3 3\nwait 0.1\nshow Room/Bell\ncall Room/Bell IOTapOnAnimate.ToStop\nshow Room/Bell\ntap 0 3\nwait 0.1\nshow Room/Ladder\ntap 0 3\nwait 0.1\nshow Room/Ladder\n", extra);
            Assert.Contains("Room/Bell: active at (-3.00, 3.00, 4.00) in Room | animator Entry triggered isClicked | sound Audio/bell playing\n"
                + "Room/Bell: active at (-3.00, 3.00, 4.00) in Room | animator Entry triggered isClicked\n", output);
            Assert.Contains("animator FireTruck_Ladder_Start | sound Audio/ladder playing", output);
            Assert.Contains("animator FireTruck_Ladder_Rewind | sound Audio/ladder playing", output);
        }

        [Fact]
        public void SceneSwitchPlaysTheTransitionThenChangesRoom()
        {
            // Room2 sits 40 units to the right with its own ground and spawn point. The switch is
            // its own transition animator.
            string extra = "object Room2 InteractiveSystem\nset Room2 Transform.localPosition 40,0,0\nset Room2 BoxCollider2D.size 16,10\nset Room2 InteractiveSystem.Camera @Camera\n"
                + "object Room2/Ground IEGround\nset Room2/Ground Transform.localPosition 0,-3,5\nset Room2/Ground BoxCollider2D.size 16,4\n"
                + "set Room2 InteractiveSystem.mainGround @Room2/Ground\nobject Room2/Spawn\nset Room2/Spawn Transform.localPosition 0,-2,0\n"
                + "object Room/Switch IOSceneSwitch Animator\nset Room/Switch IOSceneSwitch.targetScene @Room2\nset Room/Switch IOSceneSwitch.spawnPoint @Room2/Spawn\n"
                + "set Room/Switch IOSceneSwitch.transAnim @Room/Switch\n";
            // SendParcel names the pot as a parcel first. One second after CallFromButton, the end
            // trigger has fired but Room is still active. 0.6 s later Room is inactive, Room2 is
            // active and the pot is in Room2 near the spawn point.
            string output = Play("call Room/Switch IOSceneSwitch.SendParcel @Room/Pot\ncall Room/Switch IOSceneSwitch.CallFromButton\nwait 1\nshow Room/Switch\nshow Room\n"
                + "wait 0.6\nshow Room\nshow Room2\nshow Room/Pot\n", extra);
            Assert.StartsWith("Room/Switch: active at (0.00, 0.00, 0.00) in Room | animator Entry triggered end\nRoom: active", output);
            Assert.Contains("Analytics: FentaRen: Switch Scene | Scene | Room2\nRoom: inactive at (0.00, 0.00, 0.00) in scene\nRoom2: active", output);
            Assert.Contains("Room/Pot: active at (39.67, -3.18, 4.75) in Room2", output);
        }
    }
}
