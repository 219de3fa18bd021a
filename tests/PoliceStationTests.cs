/*
 * Plays the PoliceStation scene the same way: the setup text builds objects, the script drives the
 * pointer and the clock, and show lines are checked for position, parent, state, sound and sprite.
 * The constants are reusable setups: a jail door with keys and a hook, a bin with a lid and paper,
 * a bottle, and Limited, which builds a sideways-moving object between two limit objects. The
 * tests cover where items may be dropped, what characters hold, eat and drink, the jail door and
 * keys, the mug camera, tapped objects and switching rooms.
 */
using Xunit;
using static Tests.Run;

namespace Tests
{
    public class PoliceStationTests
    {
        private const string Cop = "Room/Cop/Body/";
        /// <summary>
        /// The jail sits inside the door, offset (0, -0.5, -0.5). The jail and the hook are static
        /// holders with their own rest points. The keys start at (6, 2, 2), the spot they later
        /// return to.
        /// </summary>
        private const string Jail = "object Room/Door IODoor\nset Room/Door Transform.localPosition 0,2,4\nset Room/Door BoxCollider2D.size 3,3\n"
            + "object Room/Door/open\nobject Room/Door/close\nobject Room/Door/Jail IOInsideJail\nset Room/Door/Jail Transform.localPosition 0,-0.5,-0.5\n"
            + "set Room/Door/Jail BoxCollider2D.size 2,2\nset Room/Door/Jail IOChair.restPoint 0,-0.5,-0.1\nset Room/Door/Jail IOInsideJail.isStatic true\n"
            + "object Room/Keys IOKeys\nset Room/Keys Transform.localPosition 6,2,2\nset Room/Keys BoxCollider2D.size 0.6,0.3\n"
            + "object Room/Hook IOHandler\nset Room/Hook Transform.localPosition 6,4,3\nset Room/Hook BoxCollider2D.size 1,0.5\n"
            + "set Room/Hook IOChair.restPoint 0,-0.2,-0.1\nset Room/Hook IOHandler.isStatic true\n";
        /// <summary>
        /// The point (1.3, 3.3) lies inside the door's 3 by 3 box around (0, 2) but outside the
        /// jail's 2 by 2 box around (0, 1.5), so the tap hits the door and toggles it.
        /// </summary>
        private const string DoorTap = "tap 1.3 3.3\nwait 0.1\n";
        /// <summary>
        /// The bin and lid as in the other scene, plus a paper item at (-3, 2) that the bin
        /// destroys.
        /// </summary>
        private const string Bin = "object Room/Bin IODustbin\nset Room/Bin Transform.localPosition 6,-3,3\nset Room/Bin BoxCollider2D.size 1.5,1.5\n"
            + "set Room/Bin IODustbin.baseLine 0,0.75,-0.1\nobject Room/Lid IODustbinTop\nset Room/Lid Transform.localPosition 6,2,3\n"
            + "set Room/Lid BoxCollider2D.size 1.6,0.3\nobject Room/Paper IOPaper\nset Room/Paper Transform.localPosition -3,2,3\nset Room/Paper BoxCollider2D.size 0.6,0.8\n";

        private static string Play(string script, string extra = "") => Scene("PoliceStation", script, extra);

        /// <summary>
        /// Builds an object of the given type at (0, -4, 3), with limit objects at x -1 and x 2
        /// wired to leftLimit and rightLimit. For example, Limited("IOChair_Limited", "Rolling")
        /// makes Room/Rolling, Room/RollingLeft and Room/RollingRight.
        /// </summary>
        private static string Limited(string type, string name) => "object Room/" + name + " " + type + "\nset Room/" + name + " Transform.localPosition 0,-4,3\n"
            + "object Room/" + name + "Left\nset Room/" + name + "Left Transform.localPosition -1,-4,0\nobject Room/" + name + "Right\n"
            + "set Room/" + name + "Right Transform.localPosition 2,-4,0\nset Room/" + name + " " + type + ".leftLimit @Room/" + name + "Left\n"
            + "set Room/" + name + " " + type + ".rightLimit @Room/" + name + "Right\n";

        [Fact]
        public void DroppedObjectsStayInTheRoomAndAcceptedDropsAreLogged()
        {
            // The drop at (7.9, -4.9) ends 0.15 in, at (7.75, -4.75), and the chair places the
            // cookie at (-2, -1.75).
            string output = Play(Drag("3 0", "7.9 -4.9") + "show Room/Cookie\n" + Drag("7.75 -4.75", "-2 -2.5") + "show Room/Cookie\n");
            Assert.Contains("Room/Cookie: active at (7.75, -4.75, 1.00) in scene", output);
            Assert.Contains("Analytics: Police Station: Cookie | handled by | Chair (PoliceStation.Core.Enitites.IOChair)", output);
            Assert.Contains("Room/Cookie: active at (-2.00, -1.75, 2.90) in Chair", output);
        }

        [Fact]
        public void TableSnapsLowDropsAndTheTabletopRefusesChairs()
        {
            // The cookie dropped at (4, -2) is moved to y -2.25. Dragged to (4.5, 0), it is taken
            // by TableTop, never by Table. The chair dragged onto the tabletop is refused and
            // stays in the scene.
            string output = Play(Drag("3 0", "4 -2") + "show Room/Cookie\n" + Drag("4 -2.25", "4.5 0") + "show Room/Cookie\n"
                + Drag("-2.5 -2.8", "4 0") + "show Room/Chair\n");
            Assert.Contains("Room/Cookie: active at (4.00, -2.25, 2.50) in scene", output);
            Assert.Contains("Cookie handled By TableTop", output);
            Assert.DoesNotContain("handled by | Table", output);
            Assert.DoesNotContain("Chair handled By", output);
            Assert.Contains("Room/Chair: active at (4.50, 0.30, 5.80) in scene", output);
        }

        [Fact]
        public void CharacterStandsWhenPickedAndSitsOnAChair()
        {
            // Stand State is active while the cop is held at z -45. On the chair, Sit State is
            // active and Stand State inactive.
            string output = Play("down -6 -2\nwait 0.1\nshow \"" + Cop + "Torso/Stand State\"\nmove -2 -2\nwait 1\nup -2 -2\nwait 1\n"
                + "show Room/Cop\nshow \"" + Cop + "Torso/Sit State\"\nshow \"" + Cop + "Torso/Stand State\"\n");
            Assert.Contains("Analytics: Police Station: Character_Selected | Name | Cop", output);
            Assert.Contains("Stand State: active at (-6.00, -2.00, -45.00)", output);
            Assert.Contains("Room/Cop: active at (-2.00, -0.50, 2.90) in Chair | sound Audio/character drop playing", output);
            Assert.Contains("Sit State: active", output);
            Assert.Contains("Stand State: inactive", output);
        }

        [Fact]
        public void RollingChairMovesOnlySidewaysWithinItsLimits()
        {
            // 50 ms after the pointer reaches (1, -2), the chair is between x 0.10 and 0.99,
            // trailing the pointer, with y held at -4 and the rolling sound playing. Released at x
            // 5, it stops at x 2, the right limit.
            string output = Play("down 0 -4\nmove 1 -2\nwait 0.05\nshow Room/Rolling\nmove 5 -2\nwait 1\nup 5 -2\nwait 0.5\nshow Room/Rolling\n", Limited("IOChair_Limited", "Rolling"));
            Assert.Matches(@"Room/Rolling: active at \(0\.[1-9][0-9], -4\.00, 1\.50\) in scene \| sound Audio/chairRolling playing", output);
            Assert.Contains("Room/Rolling: active at (2.00, -4.00, 1.50) in scene", output);
        }

        [Fact]
        public void HandSwingsTowardsAnItemHoldsItAndLetsItGo()
        {
            string hand = Cop + "Hands/Left/";
            string output = Play("down 3 0\nmove -7 -2\nwait 1\nshow \"" + hand + "Empty State\"\nup -7 -2\nwait 1\nshow Room/Cookie\nshow \"" + hand + "Holding State\"\n"
                + Drag("-7 -2", "0 -3") + "show \"" + hand + "Holding State\"\nshow \"" + hand + "Empty State\"\n");
            // The hand turns to 341.99 degrees while the cookie hovers over it.
            Assert.Contains("Empty State: active at (-7.00, -2.00, 1.90) turned (0.00, 0.00, 341.99) in Left", output);
            Assert.Contains("Analytics: Police Station: Placed_On_Character | Name | Left | Entity | L_Hand | Object | Cookie", output);
            Assert.Contains("Room/Cookie: active at (-7.00, -2.00, 1.90) in Slot", output);
            Assert.Contains("Holding State: active at (-7.00, -2.00, 1.90) in Left\n", output);
            // Once the cookie is dragged off, Holding State is inactive and Empty State is active
            // again.
            Assert.Contains("Holding State: inactive at (-7.00, -2.00, 1.90) in Left\nRoom/Cop/Body/Hands/Left/Empty State: active", output);
        }

        [Fact]
        public void HandHoldsOneItemAtATime()
        {
            string extra = "object Room/Cookie2 IOCookies\nset Room/Cookie2 Transform.localPosition 0,0,2.5\nset Room/Cookie2 BoxCollider2D.size 0.5,0.5\n";
            // The hand already holds the first cookie, so the second is refused and stays at the
            // drop point.
            string output = Play(Drag("3 0", "-7 -2") + Drag("0 0", "-7 -2") + "show Room/Cookie2\n", extra);
            Assert.DoesNotContain("Cookie2 handled By Left", output);
            Assert.Contains("Room/Cookie2: active at (-7.00, -2.00, 3.75) in scene", output);
        }

        [Fact]
        public void EatenCookieComesBackAtItsPlace()
        {
            string mouth = Cop + "Head/Face/Mouth";
            // The cookie is hidden while eaten. Two seconds later it is active again at its
            // starting place (3, 0, 2.5), with the mouth closed.
            string output = Play("down 3 0\nmove -6 -1.4\nwait 1\nshow \"" + mouth + "/Open State\"\nup -6 -1.4\nwait 0.1\nshow " + mouth + "\nshow Room/Cookie\n"
                + "show \"" + mouth + "/Eating Animation\"\nwait 2\nshow Room/Cookie\nshow \"" + mouth + "/Open State\"\n");
            Assert.Contains("Mouth/Open State: active", output);
            Assert.Contains("Mouth: active at (-6.00, -1.40, 1.85) in Face | sound Audio/eating playing", output);
            Assert.Contains("Room/Cookie: inactive", output);
            Assert.Contains("animator EatingAnimation", output);
            Assert.Contains("Room/Cookie: active at (3.00, 0.00, 2.50) in Room\n" + mouth + "/Open State: inactive", output);
        }

        /// <summary>
        /// An IOBottle with a filler sprite whose colour tracks its contents.
        /// </summary>
        private const string Bottle = "object Room/Bottle IOBottle\nset Room/Bottle Transform.localPosition 0,2,2\nset Room/Bottle BoxCollider2D.size 0.4,0.8\nobject Room/Bottle/filler SpriteRenderer\n";

        [Fact]
        public void BottleHeldOverTheMouthIsDrunkEmpty()
        {
            // Held over the mouth, the bottle plays the drinking sound, and a second later the
            // filler colour is all zero.
            string output = Play("down 0 2\nmove -6 -1.4\nwait 1\nshow Room/Bottle\nshow Room/Bottle/filler\nwait 1\nshow Room/Bottle/filler\n", Bottle);
            Assert.Contains("sound Audio/drinking playing", output);
            Assert.Contains("filler: active at (-6.00, -1.40, -45.00) in Bottle | sprite none RGBA(255.000", output);
            Assert.Contains("sprite none RGBA(0.000, 0.000, 0.000, 0.000)", output);
        }

        [Fact]
        public void DrunkBottleLetGoOnAHandIsHeldThere()
        {
            // After two seconds over the mouth, the bottle is released on the hand, which holds it
            // in its Slot.
            string output = Play("down 0 2\nmove -6 -1.4\nwait 2\nmove -7 -2\nwait 1\nup -7 -2\nwait 1\nshow Room/Bottle\n", Bottle);
            Assert.EndsWith("Room/Bottle: active at (-7.00, -2.00, 1.90) in Slot\n", output);
        }

        [Fact]
        public void PrisonerCanOnlyBeTakenOutWhileTheDoorIsOpen()
        {
            // After the door closes, a press on the jail selects the door (its analytics line) and
            // the cop stays inside. Once the door reopens, the cop comes out. Pressed at y 1.5 on
            // a cop at y 2.5 and released at y -2, the cop ends at y -1, keeping that one-unit
            // offset.
            string output = Play(DoorTap + Drag("-6 -2", "0 1.5") + "show Room/Cop\n" + DoorTap + "show Room/Door/close\n" + Drag("0 1.5", "-4 -2")
                + "show Room/Cop\n" + DoorTap + Drag("0 1.5", "-4 -2") + "show Room/Cop\n", Jail);
            Assert.Contains("Room/Cop: active at (0.00, 2.50, 3.40) in Jail | sound Audio/character drop playing\n", output);
            Assert.Contains("Room/Door/close: active at (0.00, 2.00, 4.00) in Door\nAnalytics: Police Station: Object Selected | Name | Door\nRoom/Cop: active at (0.00, 2.50, 3.40) in Jail\n", output);
            Assert.EndsWith("Room/Cop: active at (-4.00, -1.00, 3.50) in scene\n", output);
        }

        [Fact]
        public void JailTakesOnlyCharacters()
        {
            // The door is opened first, so only the jail's own rule keeps the cookie out.
            string output = Play(DoorTap + Drag("3 0", "0 1.5") + "show Room/Cookie\n", Jail);
            Assert.DoesNotContain("Cookie handled By Jail", output);
        }

        [Fact]
        public void PrisonerDropsWhatItHeld()
        {
            // The cookie in the cop's hand is dropped when the cop enters the jail, and it lands
            // in the scene at (-1, 1.5).
            string output = Play(Drag("3 0", "-7 -2") + DoorTap + Drag("-6 -2", "0 1.5") + "show Room/Cookie\n", Jail);
            Assert.Contains("Room/Cookie: active at (-1.00, 1.50, 7.25) in scene", output);
        }

        [Fact]
        public void KeysHangUprightOpenTheClosedDoorAndComeBackWhenItCloses()
        {
            // Carried keys are turned 90 degrees, and released at (6, 3.5) they hang on the hook
            // at (6, 4.1). Dragged to the closed door, they are hidden in it and open it. The next
            // door tap closes it and returns the keys to (6, 2, 2).
            string output = Play("down 6 2\nmove 6 3.5\nwait 0.5\nshow Room/Keys\nup 6 3.5\nwait 1\nshow Room/Keys\n" + Drag("6 4.1", "0 2.5")
                + "show Room/Keys\nshow Room/Door/open\n" + DoorTap + "show Room/Keys\n", Jail);
            Assert.Contains("Room/Keys: active at (6.00, 3.50, -45.00) turned (-0.00, 0.00, 90.00) in scene", output);
            Assert.Contains("Room/Keys: active at (6.00, 4.10, 2.90) in Hook", output);
            Assert.Contains("Room/Keys: inactive at (0.00, 2.50, -45.00) turned (-0.00, 0.00, 90.00) in Door\nRoom/Door/open: active", output);
            Assert.EndsWith("Room/Keys: active at (6.00, 2.00, 2.00) in Room\n", output);
        }

        [Fact]
        public void KeysTakenElsewhereStayWhenTheDoorClosesAgain()
        {
            // Once back at (6, 2), the keys are taken to the hand. Later door taps leave them in
            // the Slot, still turned 90 degrees.
            string output = Play(Drag("6 2", "0 2.5") + DoorTap + Drag("6 2", "-7 -2") + DoorTap + DoorTap + "show Room/Keys\n", Jail);
            Assert.EndsWith("Room/Keys: active at (-7.00, -2.00, 1.90) turned (-0.00, 0.00, 90.00) in Slot\n", output);
        }

        [Fact]
        public void CameraPrintsAPhotoOfTheCharacterOnItsChair()
        {
            // The camera watches the chair, prints on the polaroid border and spawns photos at (2,
            // 0, -0.1) from itself. The bin setup is added so the photo can be thrown away.
            string extra = "object Room/MugCamera IOCamera\nset Room/MugCamera Transform.localPosition 0,3,4\nset Room/MugCamera IOCamera.chair @Room/Chair\n"
                + "set Room/MugCamera IOCamera.polaroidBorder Sprites/polaroid\nset Room/MugCamera IOCamera.tapSound Audio/camera\n"
                + "object Room/MugCamera/SpawnPoint\nset Room/MugCamera/SpawnPoint Transform.localPosition 2,0,-0.1\n" + Bin;
            // With nobody on the chair, a tap gives no photo. With the cop seated, the trigger
            // list shows both taps. The photo appears at the camera's (0, 3, 4) plus the spawn
            // offset, giving (2, 3, 3.9), and it carries the cop's picture before the bin destroys
            // it.
            string output = Play("tap 0 3\nwait 0.6\nshow Room/MugCamera/Photo\n" + Drag("-6 -2", "-2 -2") + "tap 0 3\nwait 0.1\nshow Room/MugCamera\nwait 0.5\n"
                + "show Room/MugCamera/Photo\nshow Room/MugCamera/Photo/pic\n" + Drag("2 3", "6 -3") + "show Room/Bin\nwait 0.1\nshow Photo\n", extra);
            Assert.Contains("Room/MugCamera/Photo: gone\n", output);
            Assert.Contains("animator Entry triggered isClicked,isClicked | sound Audio/camera playing", output);
            Assert.Contains("Room/MugCamera/Photo: active at (2.00, 3.00, 3.90) in MugCamera | sprite Sprites/polaroid", output);
            Assert.Contains("pic: active at (1.99, 3.19, 4.10) in Photo | sprite Sprites/Cop Photo", output);
            Assert.Contains("Photo handled By Bin", output);
            Assert.EndsWith("Photo: gone\n", output);
        }

        [Fact]
        public void BinDestroysPaperReturnsFoodAndTakesNothingWhileClosed()
        {
            // Paper is destroyed, while the cookie is hidden and back at (3, 0, 2.5) 1.5 s later.
            // With the lid on, a cookie drop is not handled. After the lid is lifted and the
            // cookie moved back, a new drop is handled. Three split pieces mean exactly two
            // handled drops.
            string output = Play(Drag("-3 2", "6 -3") + "show Room/Paper\n" + Drag("3 0", "6 -3") + "show Room/Bin\nwait 1.5\nshow Room/Cookie\n"
                + Drag("6 2", "6 -2.4") + "show Room/Lid\n" + Drag("3 0", "6 -3") + Drag("6 -2.2", "6 2") + Drag("6 -3", "3 0") + Drag("3 0", "6 -3")
                + "show Room/Cookie\n", Bin);
            Assert.Contains("Room/Paper: gone\n", output);
            Assert.Contains("Room/Bin: active at (6.00, -3.00, 3.00) in Room | sound Audio/trash playing\nRoom/Cookie: active at (3.00, 0.00, 2.50) in Room\n", output);
            Assert.Contains("Room/Lid: active at (6.00, -2.10, 2.89) in Bin", output);
            Assert.Equal(3, output.Split("Cookie handled By Bin").Length);
            Assert.EndsWith("Room/Cookie: inactive at (6.00, -3.00, -45.00) in scene\n", output);
        }

        [Fact]
        public void SurfacesTakeWhatTheirRulesAllow()
        {
            string extra = "object Room/Shelf IOBooks_Shelf\nset Room/Shelf Transform.localPosition -3,3,4\nset Room/Shelf BoxCollider2D.size 2,0.3\n"
                + "object Room/Mid IEMidSurface\nset Room/Mid Transform.localPosition 0,3,4\nset Room/Mid BoxCollider2D.size 2,0.3\n"
                + "object Room/Short IEShortSurface\nset Room/Short Transform.localPosition 3,3,4\nset Room/Short BoxCollider2D.size 2,0.3\n"
                + "object Room/Book IOBooks\nset Room/Book Transform.localPosition -6,1,2\nset Room/Book BoxCollider2D.size 0.4,0.6\n"
                + "object Room/Folder IOFolder\nset Room/Folder Transform.localPosition -2,1,2\nset Room/Folder BoxCollider2D.size 0.4,0.6\n"
                + "object Room/Glass IOGlass\nset Room/Glass Transform.localPosition 6,1,2\nset Room/Glass BoxCollider2D.size 0.4,0.6\nobject Room/Glass/filler SpriteRenderer\n";
            // The shelf and Mid take the book. Mid refuses the folder, which stays in the scene,
            // and Short takes the folder, the cookie and the glass.
            string output = Play(Drag("-6 1", "-3 3.4") + "show Room/Book\n" + Drag("-3 3.45", "0 3.4") + "show Room/Book\n" + Drag("-2 1", "0.5 3.4")
                + "show Room/Folder\n" + Drag("0.5 3.4", "3 3.4") + "show Room/Folder\n" + Drag("3 0", "3.5 3.4") + "show Room/Cookie\n"
                + Drag("6 1", "2.5 3.4") + "show Room/Glass\n", extra);
            Assert.Contains("Room/Book: active at (-3.00, 3.45, 3.90) in Shelf | sound Audio/ground_hit playing", output);
            Assert.Contains("0.00, 3.45, 3.90) in Mid", output);
            Assert.Contains("Room/Folder: active at (0.50, 3.40, 9.10) in scene", output);
            Assert.Contains("Room/Folder: active at (3.00, 3.45, 3.90) in Short", output);
            Assert.Contains("Room/Cookie: active at (3.50, 3.40, 3.90) in Short", output);
            Assert.Contains("Room/Glass: active at (2.50, 3.45, 3.90) in Short", output);
        }

        [Fact]
        public void BowlHoldsOneFoodAndTheRackTwoCatchersThatCanBeTakenOut()
        {
            string extra = "object Room/Bowl IOBowl\nset Room/Bowl Transform.localPosition 0,-4,3\nset Room/Bowl BoxCollider2D.size 1.2,0.5\n"
                + "object Room/Food IOFood\nset Room/Food Transform.localPosition 2,1,2\nset Room/Food BoxCollider2D.size 0.5,0.5\n"
                + "object Room/Rack IOAnyThingHolder\nset Room/Rack Transform.localPosition 7,2,3\nset Room/Rack BoxCollider2D.size 1,2.5\nset Room/Rack IOAnyThingHolder.isStatic true\n"
                + "object Room/Catcher1 IOAnyThingCatcher\nset Room/Catcher1 Transform.localPosition 5,-3,2\nset Room/Catcher1 BoxCollider2D.size 0.5,0.5\n"
                + "object Room/Catcher2 IOAnyThingCatcher\nset Room/Catcher2 Transform.localPosition 4,-4,2\nset Room/Catcher2 BoxCollider2D.size 0.5,0.5\n"
                + "object Room/Catcher3 IOAnyThingCatcher\nset Room/Catcher3 Transform.localPosition 6,-4,2\nset Room/Catcher3 BoxCollider2D.size 0.5,0.5\n";
            // The bowl takes the food, then refuses the cookie. The rack keeps catchers at y 1.5
            // and 2.5, and the third catcher stays at (7, 2), between their boxes, so the drag
            // from (7, 2) moves only it. Catcher1 can then be taken out again.
            string output = Play(Drag("2 1", "0 -3.8") + "show Room/Food\n" + Drag("3 0", "0.2 -3.8") + "show Room/Cookie\n" + Drag("5 -3", "7 2")
                + Drag("4 -4", "7 2") + "show Room/Catcher1\nshow Room/Catcher2\n" + Drag("6 -4", "7 2") + Drag("7 2", "-2 -4") + "show Room/Catcher3\n"
                + Drag("7 1.5", "3 -3") + "show Room/Catcher1\n", extra);
            Assert.Contains("Room/Food: active at (0.00, -3.75, 3.00) in Bowl", output);
            Assert.Contains("Room/Cookie: active at (0.20, -3.80, 1.95) in scene", output);
            Assert.Contains("Room/Catcher1: active at (7.00, 1.50, 2.90) in Rack\nRoom/Catcher2: active at (7.00, 2.50, 2.90) in Rack", output);
            Assert.Contains("Room/Catcher3: active at (-2.00, -4.00, 1.75) in scene", output);
            Assert.EndsWith("Room/Catcher1: active at (3.00, -3.00, 2.75) in scene\n", output);
        }

        [Fact]
        public void CookieDroppedInAnEmptyBowlSitsInIt()
        {
            string extra = "object Room/Bowl IOBowl\nset Room/Bowl Transform.localPosition 0,-4,3\nset Room/Bowl BoxCollider2D.size 1.2,0.5\n";
            string output = Play(Drag("3 0", "0 -3.8") + "show Room/Cookie\n", extra);
            // In an empty bowl the cookie sits at y -3.90, below the drop height of -3.8, with z
            // from 2.70 to 2.99.
            Assert.Matches(@"Room/Cookie: active at \(0\.00, -3\.90, 2\.[7-9][0-9]\) in Bowl", output);
        }

        [Fact]
        public void SlidingObjectMovesOnlySideways()
        {
            // The slider follows the pointer only along x, plays the trolley sound and stops at
            // the right limit, x 2.
            string output = Play("down 0 -4\nmove 1 -2\nwait 0.05\nshow Room/Slider\nmove 5 -2\nwait 1\nup 5 -2\nwait 0.2\nshow Room/Slider\n", Limited("IOMiscellaneousThing", "Slider"));
            Assert.Matches(@"Room/Slider: active at \(0\.[1-9][0-9], -4\.00, 1\.50\) in scene \| sound Audio/trolley playing", output);
            Assert.Contains("Room/Slider: active at (2.00, -4.00, 1.50) in scene\n", output);
        }

        [Fact]
        public void TappedObjectsShowTheirChangeAndPlayTheirSound()
        {
            string extra = "object Room/Siren IOOnTapAnimation\nset Room/Siren Transform.localPosition -3,3,4\nset Room/Siren IOOnTapAnimation.tapSound Audio/siren\n"
                + "object Room/Car IOCar\nset Room/Car Transform.localPosition -1,3,4\nset Room/Car IOCar.tapSound Audio/car\n"
                + "object Room/Walkie IODragOnAnimate Animator\nset Room/Walkie Transform.localPosition 1,3,4\n"
                + "object Room/Lamp IOIntermediate\nset Room/Lamp Transform.localPosition 3,3,4\nobject Room/Lamp/open\nobject Room/Lamp/close\n"
                + "object Room/PC IOPC SpriteRenderer\nset Room/PC Transform.localPosition 5,3,4\nset Room/PC IOPC.sprites [Sprites/pc_off Sprites/pc_on]\n";
            // The car's first tap shows no tap value and no sound. The tap after the one-second
            // wait sets tap=True with the car sound, and ToGoBack sets it to False. The walkie
            // shows tap=True while held; on release it plays its sound, sets False and fires tap1.
            // The PC switches to the second sprite of its list.
            string output = Play("tap -3 3\nwait 0.1\nshow Room/Siren\ntap -1 3\nwait 0.1\nshow Room/Car\nwait 1\ntap -1 3\nwait 0.1\nshow Room/Car\n"
                + "call Room/Car IOCar.ToGoBack\nshow Room/Car\ndown 1 3\nwait 0.1\nshow Room/Walkie\nup 1 3\nwait 0.1\nshow Room/Walkie\n"
                + "tap 3 3\nwait 0.1\nshow Room/Lamp\nshow Room/Lamp/open\ntap 5 3\nwait 0.1\nshow Room/PC\n", extra);
            Assert.Contains("Room/Siren: active at (-3.00, 3.00, 4.00) in Room | animator Entry triggered isClicked | sound Audio/siren playing", output);
            Assert.Contains("Room/Car: active at (-1.00, 3.00, 4.00) in Room | animator Entry\n", output);
            Assert.Contains("Room/Car: active at (-1.00, 3.00, 4.00) in Room | animator Entry tap=True | sound Audio/car playing", output);
            Assert.Contains("Room/Car: active at (-1.00, 3.00, 4.00) in Room | animator Entry tap=False\n", output);
            Assert.Contains("Room/Walkie: active at (1.00, 3.00, -45.00) in scene | animator Entry tap=True", output);
            Assert.Contains("sound Audio/walkie talkie sound playing | animator Entry tap=False triggered tap1", output);
            Assert.Contains("sound Audio/light tap playing\nRoom/Lamp/open: active", output);
            Assert.Contains("Room/PC: active at (5.00, 3.00, 4.00) in Room | sound Audio/pc on and off playing | sprite Sprites/pc_on", output);
        }

        [Fact]
        public void SceneSwitchActivatesItsRoomAndMovesTheParcelsThere()
        {
            string extra = "object Room2 InteractiveSystem\nset Room2 Transform.localPosition 40,0,0\nset Room2 BoxCollider2D.size 16,10\nset Room2 InteractiveSystem.Camera @Camera\n"
                + "object Room2/Ground IEMainGround\nset Room2/Ground Transform.localPosition 0,-3,5\nset Room2/Ground BoxCollider2D.size 16,4\n"
                + "set Room2 InteractiveSystem.mainGround @Room2/Ground\nobject Room2/Spawn\nset Room2/Spawn Transform.localPosition 0,-7,0\n"
                + "object Room/Switch IOSceneSwitch\nset Room/Switch IOSceneSwitch.targetScene @Room2\nset Room/Switch IOSceneSwitch.spawnPoint @Room2/Spawn\n";
            // Switch is called directly, with no transition animator. One second later Room is
            // inactive, Room2 is active and the cookie is in Room2 at y -4.75 rather than the
            // spawn point's y -7. That is the same y the first test's drop at -4.9 ends on.
            string output = Play("call Room/Switch IOSceneSwitch.SendParcel @Room/Cookie\ncall Room/Switch IOSceneSwitch.Switch\nwait 1\nshow Room\nshow Room2\nshow Room/Cookie\n", extra);
            Assert.Contains("Analytics: Police Station: Switch Scene | Scene | Room2\nRoom: inactive at (0.00, 0.00, 0.00) in scene\nRoom2: active", output);
            Assert.Contains("Room/Cookie: active at (39.67, -4.75, 4.60) in Room2", output);
        }
    }
}
