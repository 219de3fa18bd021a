/*
 * Builds SuperMarket play-throughs as scripts and asserts on the text the player prints for them.
 * Each test passes a script, and optionally extra scene lines, to Play. Play hands them to
 * Run.Scene, which takes the example SuperMarket scene up to its "start" line, adds the extra
 * lines, then "start" and the script. The script's down, move, wait, up and tap lines act as a
 * finger, and show lines print an object's state. Assertions match fragments of that printed text,
 * so their order and exact wording, down to two decimals, are the contract each test checks.
 */
using Xunit;
using static Tests.Run;

namespace Tests
{
    public class SuperMarketTests
    {
        /// <summary>
        /// Path prefix of the shopper's body parts; several child names contain spaces, so the
        /// scripts wrap the full path in escaped quotes.
        /// </summary>
        private const string Body = "Room/Shopper/Body/";
        /// <summary>
        /// Extra scene lines for a glass at (-3, 3, 2) with a 0.5 by 0.8 collider; the drink tests
        /// start their drag at "-3 3", which is inside it.
        /// </summary>
        private const string Glass = "object Room/Glass IOGlass SpriteRenderer Animator\nset Room/Glass Transform.localPosition -3,3,2\nset Room/Glass BoxCollider2D.size 0.5,0.8\n";
        /// <summary>
        /// Extra scene lines for a tea machine, its brown liquid sprite and a tap whose open and
        /// close children and machine are wired with @ references; the tap sits at (6, 3.5), where
        /// the drink tests tap.
        /// </summary>
        private const string Tea = "object Room/Tea IETeaMachine\nset Room/Tea Transform.localPosition 6,2,4\nset Room/Tea BoxCollider2D.size 1.5,1\nset Room/Tea IETeaMachine.localY 0.4\n"
            + "object Room/TeaLiquid SpriteRenderer\nset Room/TeaLiquid SpriteRenderer.color 0.5,0.3,0.1,1\nset Room/Tea IETeaMachine.Liquid @Room/TeaLiquid\n"
            + "object Room/TeaTap IOTeaMachineTap\nset Room/TeaTap Transform.localPosition 6,3.5,4\nobject Room/TeaTap/open\nobject Room/TeaTap/close\n"
            + "set Room/TeaTap IOTeaMachineTap.open @Room/TeaTap/open\nset Room/TeaTap IOTeaMachineTap.close @Room/TeaTap/close\nset Room/TeaTap IOTeaMachineTap.teaMachine @Room/Tea\n";

        /// <summary>
        /// Every test uses the SuperMarket example scene, so extra objects are created before
        /// "start" and exist when the script begins.
        /// </summary>
        private static string Play(string script, string extra = "") => Scene("SuperMarket", script, extra);

        [Fact]
        public void DroppedObjectsStayOnTheFloorAndAcceptedDropsAreLogged()
        {
            // The apple is picked at (3, 1.35), inside the shelf apple's collider. The second drag
            // starts at 7.75 -4.75, where the first assertion expects the apple to rest, so it
            // grabs the apple again.
            string output = Play(Drag("3 1.35", "7.9 -4.9") + "show Room/Apple\n" + Drag("7.75 -4.75", "2 1.3") + "show Room/Apple\n");
            // The apple was let go at (7.9, -4.9) but is expected at (7.75, -4.75), still a scene
            // object rather than a child of anything.
            Assert.Contains("Room/Apple: active at (7.75, -4.75, 1.00) in scene", output);
            Assert.Contains("Analytics: Super Market: Apple | handled by | Shelf (SuperMarket.Entity.IEShelf)", output);
            // Dropped at y 1.3, the apple is expected at y 1.40 inside Shelf, and the analytics
            // line above must name the shelf as the handler.
            Assert.EndsWith("Room/Apple: active at (2.00, 1.40, 3.89) in Shelf | sprite none\n", output);
        }

        [Fact]
        public void CharacterSitsOnItsChairLineAndHoldsAnItem()
        {
            // The finger holds the shopper for 0.1 s before the first show, so the Stand State
            // reading is taken while it is held. It is then let go over the chair at (-2, -2), and
            // the apple is dragged to the shopper's left hand.
            string output = Play("down -6 -2\nwait 0.1\nshow \"" + Body + "Torso/Stand State\"\nmove -2 -2\nwait 1\nup -2 -2\nwait 1\nshow Room/Shopper\n"
                + "show \"" + Body + "Torso/Sit State\"\n" + Drag("3 1.35", "-3 -0.5") + "show Room/Apple\nshow \"" + Body + "Hands/Left/Holding State\"\n");
            // Z -45.00 is the depth the expected output gives any object while the finger holds
            // it, here the shopper's torso.
            Assert.Contains("Analytics: Super Market: Shopper Selected\nRoom/Shopper/Body/Torso/Stand State: active at (-6.00, -2.00, -45.00)", output);
            // The shopper was let go at y -2 but is expected at y -1.00 as a child of Chair, with
            // its Sit State active.
            Assert.Contains("Room/Shopper: active at (-2.00, -1.00, 2.90) in Chair\nRoom/Shopper/Body/Torso/Sit State: active", output);
            // The apple, let go at (-3, -0.5), is expected at (-3, -1) in the left hand's Slot,
            // and the Holding State shows it as held.
            Assert.Contains("Room/Apple: active at (-3.00, -1.00, 2.80) in Slot | sprite none\nRoom/Shopper/Body/Hands/Left/Holding State: active", output);
        }

        [Fact]
        public void HandsSwingWithinTheirLimitsAndAHandWithoutASlotHoldsAtItsPlace()
        {
            // Idle rotation 20 sits inside the 10 to 40 limits. Renaming the right hand's slot to
            // Spare leaves that hand without a child named Slot for the last drag.
            string extra = "set Room/Shopper Puppet.IdleRotation 20\nset Room/Shopper Puppet.minRotation 10\nset Room/Shopper Puppet.maxRotation 40\n"
                + "set \"" + Body + "Hands/Right/Holding State/Slot\" GameObject.name Spare\n";
            // The first show, after 0.5 s at rest, reads the idle swing. The shopper is then held
            // and moved left for 0.1 s so both hands are read mid-swing before it is let go.
            string output = Play("wait 0.5\nshow \"" + Body + "Hands/Left/Empty State\"\ndown -6 -2\nmove -7 -2\nwait 0.1\nshow \"" + Body + "Hands/Left/Empty State\"\n"
                + "show \"" + Body + "Hands/Right/Empty State\"\nup -7 -2\nwait 1\n" + Drag("3 1.35", "-6 -2") + "show Room/Apple\n", extra);
            // At rest the left hand is expected at exactly the idle rotation of 20 degrees.
            Assert.Contains("Left/Empty State: active at (-7.00, -2.00, 1.90) turned (-0.00, 0.00, 20.00) in Left", output);
            // While moving, the left hand is at 20.97 degrees, inside 10 to 40. The right hand's
            // 340.97 equals -19.03, inside -40 to -10.
            Assert.Contains("Left/Empty State: active at (-7.67, -2.00, -45.10) turned (-0.00, 0.00, 20.97) in Left\n"
                + "Room/Shopper/Body/Hands/Right/Empty State: active at (-5.67, -2.00, -45.10) turned (0.00, 0.00, 340.97) in Right", output);
            // The apple is expected at x -5.67, the right hand's x seen mid-swing, and not at -6
            // where it was let go.
            Assert.EndsWith("Room/Apple: active at (-5.67, -2.00, 2.40) in Slot | sprite none\n", output);
        }

        [Fact]
        public void ChairForCharactersOnlyRefusesItems()
        {
            // The set line runs after start, so the flag changes the example chair from the script
            // itself before the apple is dragged onto it.
            string output = Play("set Room/Chair IOChair.characterOnly true\n" + Drag("3 1.35", "-2 -2.3") + "show Room/Apple\n");
            // The refused apple must be handled by the ground, as the log line shows, and stays a
            // scene object at the point it was let go.
            Assert.EndsWith("Apple handled By Ground (SuperMarket.Restaurant.IEMainGround)\nRoom/Apple: active at (-2.00, -2.30, 3.45) in scene | sprite none\n", output);
        }

        [Fact]
        public void ARefilledDrinkIsDrunkAtTheMouth()
        {
            // The glass goes onto the tea machine and the tap is tapped; 0.1 s later the tap shows
            // open, and 2 s later it is read again. The glass is then picked at (6, 2.4), where it
            // rests, and held at the mouth without any up line, so both mouth readings are taken
            // mid-drag.
            string output = Play(Drag("-3 3", "6 2.6") + "show Room/Glass\nshow Room/TeaLiquid\ntap 6 3.5\nwait 0.1\nshow Room/Glass\nshow Room/TeaTap/open\nwait 2\nshow Room/TeaTap/open\n"
                + "down 6 2.4\nmove -6 -1.4\nwait 0.5\nshow Room/Shopper/Body/Head/Face/Mouth/Glass\nwait 1\nshow Room/Shopper/Body/Head/Face/Mouth/Glass\n", Glass + Tea);
            // Right after placing, the glass sits at y 2.40 in Tea with its animator at Entry, and
            // the liquid keeps the colour set in Tea.
            Assert.Contains("Room/Glass: active at (6.00, 2.40, 3.99) in Tea | sprite none | animator Entry\n"
                + "Room/TeaLiquid: active at (0.00, 0.00, 0.00) in Room | sprite none RGBA(0.500, 0.300, 0.100, 1.000)", output);
            // After the tap, the glass animator is at anim0 and the tap's open child is active.
            Assert.Contains("Room/Glass: active at (6.00, 2.40, 3.99) in Tea | sprite none | animator anim0\nRoom/TeaTap/open: active", output);
            // Within the 2 s wait the tap has closed again.
            Assert.Contains("Room/TeaTap/open: inactive", output);
            // After 0.5 s at the mouth the glass is tilted 50 degrees and offset to x -5.69 under
            // Mouth, playing anim1.
            Assert.Contains("Mouth/Glass: active at (-5.69, -1.40, 1.85) turned (-0.00, 0.00, 50.00) in Mouth | sprite none | animator anim1", output);
            // One second later it is back at x -6.00 with no rotation, still under Mouth.
            Assert.EndsWith("Mouth/Glass: active at (-6.00, -1.40, 1.85) in Mouth | sprite none | animator anim1\n", output);
        }

        [Fact]
        public void ADrinkLetGoAtTheMouthStaysWhereItWasLetGo()
        {
            // Unlike the previous test the finger lifts at the mouth after 1.5 s. The shopper is
            // then dragged to the chair to check that the glass does not travel with it.
            string output = Play(Drag("-3 3", "6 2.6") + "tap 6 3.5\nwait 2.1\ndown 6 2.4\nmove -6 -1.4\nwait 1.5\nup -6 -1.4\nwait 1\n" + Drag("-6 -2.5", "-2 -2")
                + "show Room/Shopper\nshow Room/Glass\n", Glass + Tea);
            // The shopper ends in Chair at (-2, -1), while the glass stays a scene object at (-6,
            // -1.4), where it was let go.
            Assert.EndsWith("Room/Shopper: active at (-2.00, -1.00, 2.90) in Chair\nRoom/Glass: active at (-6.00, -1.40, 4.20) in scene | sprite none | animator anim1\n", output);
        }

        [Fact]
        public void FoodOverTheMouthOpensItAndIsEatenAndComesBack()
        {
            // Full path of the shopper's mouth, reused for its Open State and for the mouth
            // itself.
            string mouth = Body + "Head/Face/Mouth";
            // The apple is held over the mouth for 1 s, then let go. The mouth is read 0.1 s
            // later, and the apple again after a further 6 s.
            string output = Play("down 3 1.35\nmove -6 -1.4\nwait 1\nshow \"" + mouth + "/Open State\"\nup -6 -1.4\nwait 0.1\nshow " + mouth + "\nshow Room/Apple\nwait 6\nshow Room/Apple\n");
            // Holding food over the mouth for 1 s opens it.
            Assert.Contains("Mouth/Open State: active", output);
            // Once let go, the apple is a child of Mouth with zero alpha while the eating sound
            // plays.
            Assert.Contains("Mouth: active at (-6.00, -1.40, 1.85) in Face | sound Audio/eating sound playing\n"
                + "Room/Apple: active at (-6.00, -1.40, 1.85) in Mouth | sprite none RGBA(1.000, 1.000, 1.000, 0.000)", output);
            // After 6 s the apple is back on the shelf at (3, 1.40, 3.89), the same spot other
            // tests expect for a shelved apple.
            Assert.EndsWith("Room/Apple: active at (3.00, 1.40, 3.89) in Shelf | sprite none\n", output);
        }

        [Fact]
        public void HatGoesOnTheHeadOneAtATimeAndGlassesOnTheEyes()
        {
            // Two hats allowed on the head and one eye glass, laid out at x 0, 2 and 4 on y 3 so
            // each drag picks only one.
            string extra = "object Room/Hat IOHats SpriteRenderer\nset Room/Hat Transform.localPosition 0,3,2\nset Room/Hat BoxCollider2D.size 1,0.4\nset Room/Hat IOHats.canGoOnHead true\n"
                + "object Room/Cap IOHats SpriteRenderer\nset Room/Cap Transform.localPosition 2,3,2\nset Room/Cap BoxCollider2D.size 1,0.4\nset Room/Cap IOHats.canGoOnHead true\n"
                + "object Room/Specs IOEyeGlass SpriteRenderer\nset Room/Specs Transform.localPosition 4,3,2\nset Room/Specs BoxCollider2D.size 0.6,0.2\n";
            // Hat and cap are dropped on the same head point (-6, -0.5); the specs go slightly
            // lower at y -0.8.
            string output = Play(Drag("0 3", "-6 -0.5") + "show Room/Hat\n" + Drag("2 3", "-6 -0.5") + "show Room/Cap\n" + Drag("4 3", "-6 -0.8") + "show Room/Specs\n", extra);
            // The first hat is let go at y -0.5 and is expected at y -0.40 in HatSlot.
            Assert.Contains("Room/Hat: active at (-6.00, -0.40, 1.89) in HatSlot", output);
            // The second hat is refused because the slot is taken, and stays a scene object where
            // it was let go.
            Assert.Contains("Room/Cap: active at (-6.00, -0.50, 5.30) in scene", output);
            // The specs land in the Glasses slot at the exact point they were let go.
            Assert.EndsWith("Room/Specs: active at (-6.00, -0.80, 1.89) in Glasses | sprite none\n", output);
        }

        [Fact]
        public void ShelfLinesItemsUpWithinItsWidthEachAStepBehind()
        {
            // A second fruit so the shelf holds two items.
            string extra = "object Room/Pear IOSuperMarketFruit SpriteRenderer\nset Room/Pear Transform.localPosition -3,3,2\nset Room/Pear BoxCollider2D.size 0.5,0.5\n";
            // The pear is let go at x 5.2 and the apple at x 1.
            string output = Play(Drag("-3 3", "5.2 1.3") + "show Room/Pear\n" + Drag("3 1.35", "1 1.3") + "show Room/Apple\n", extra);
            // The pear is expected at x 5.00, not 5.2, with z 3.89.
            Assert.Contains("Room/Pear: active at (5.00, 1.40, 3.89) in Shelf", output);
            // The apple keeps x 1.00 and gets z 3.88, 0.01 lower than the pear's 3.89.
            Assert.EndsWith("Room/Apple: active at (1.00, 1.40, 3.88) in Shelf | sprite none\n", output);
        }

        [Fact]
        public void ShelfVariantsKeepTheirRules()
        {
            // Seven containers and three movable items. The Brushes container sets localZ -0.1
            // from its z of 4, and the spoon has a second sprite for standing.
            string extra = "object Room/Candy IECandyShelf\nset Room/Candy Transform.localPosition -4,3,4\nset Room/Candy BoxCollider2D.size 2,0.3\n"
                + "object Room/Clock IEClockWall\nset Room/Clock Transform.localPosition 0,3,4\nset Room/Clock BoxCollider2D.size 2,1\n"
                + "object Room/Headphones IEHeadphoneStand\nset Room/Headphones Transform.localPosition 4,3,4\nset Room/Headphones BoxCollider2D.size 1,0.3\n"
                + "object Room/Stage IEMusicalPlatform\nset Room/Stage Transform.localPosition 0,-4,4\nset Room/Stage BoxCollider2D.size 2,0.3\n"
                + "object Room/Stand IECutleryStand\nset Room/Stand Transform.localPosition 6,-1,4\nset Room/Stand BoxCollider2D.size 1,0.3\n"
                + "object Room/Spoon IOCutlery SpriteRenderer\nset Room/Spoon Transform.localPosition 4,-3,2\nset Room/Spoon BoxCollider2D.size 0.2,0.6\n"
                + "set Room/Spoon IOCutlery.sprite2 Sprites/spoon_standing\n"
                + "object Room/Brushes IEBrushContainer\nset Room/Brushes Transform.localPosition -6,1,4\nset Room/Brushes BoxCollider2D.size 1.5,0.3\nset Room/Brushes IEBrushContainer.localZ -0.1\n"
                + "object Room/Box IOSObject SpriteRenderer\nset Room/Box Transform.localPosition 1,-2,2\nset Room/Box BoxCollider2D.size 0.4,0.4\n"
                + "object Room/Drum IOSObject SpriteRenderer\nset Room/Drum Transform.localPosition -1,-2,2\nset Room/Drum BoxCollider2D.size 0.4,0.4\n";
            // The drum's id is set to 33 before its first drag and to 40 before its second, so
            // each run tests one id. Each later drag starts where the previous assertion expects
            // the item, for example "0 -4" picks the box from the stage and "-4 3" the apple from
            // Candy.
            string output = Play("set Room/Drum IOSObject.id 33\n" + Drag("1 -2", "-4 3.3") + "show Room/Box\n" + Drag("3 1.35", "-4 3.3") + "show Room/Apple\n"
                + Drag("-4 3.3", "0 2.8") + "show Room/Box\n" + Drag("0 2.8", "4 3.2") + "show Room/Box\n" + Drag("4 3.2", "0 -3.8") + "show Room/Box\n"
                + Drag("-1 -2", "0.5 -3.8") + "show Room/Drum\n" + "set Room/Drum IOSObject.id 40\n" + Drag("0.5 -3.8", "0 2.8") + "show Room/Drum\n"
                + Drag("4 -3", "6 -0.6") + "show Room/Spoon\n" + Drag("0 -4", "-6 1.3") + "show Room/Box\n" + Drag("-4 3", "-5.5 1.3") + "show Room/Apple\n", extra);
// The candy shelf refuses the box, which stays in the scene at the drop point, while the apple is
// accepted on the next line.
Assert.Contains("Room/Box: active at (-4.00, 3.30, 9.10) in scene", output);
            Assert.Contains("Room/Apple: active at (-4.00, 3.00, 3.99) in Candy", output);
            // The clock wall refuses the box with its id unchanged.
            Assert.Contains("Room/Box: active at (0.00, 2.80, 8.60) in scene", output);
            // The headphone stand refuses it as well.
            Assert.Contains("Room/Box: active at (4.00, 3.20, 9.00) in scene", output);
            // The musical platform at (0, -4) accepts the box at its own y, -4.00.
            Assert.Contains("Room/Box: active at (0.00, -4.00, 3.99) in Stage", output);
            // With id 33 the drum is refused by the platform and keeps z 2.00.
            Assert.Contains("Room/Drum: active at (0.50, -3.80, 2.00) in scene", output);
            // With id 40 the same drum is accepted by the clock, at the clock's y of 3.00.
            Assert.Contains("Room/Drum: active at (-0.00, 3.00, 3.99) in Clock", output);
            // On the cutlery stand, the spoon switches to the standing sprite set in extra.
            Assert.Contains("Room/Spoon: active at (6.00, -1.00, 3.99) in Stand | sprite Sprites/spoon_standing", output);
            // Worked: the brushes container is at z 4 with localZ -0.1, so the box is expected at
            // z 3.90.
            Assert.Contains("Room/Box: active at (-6.00, 1.00, 3.90) in Brushes", output);
            // The apple lines up beside the box at x -5.62, though it was let go at -5.5.
            Assert.EndsWith("Room/Apple: active at (-5.62, 1.00, 3.90) in Brushes | sprite none\n", output);
        }

        [Fact]
        public void HatStandHoldsOneHatTiltedAndScaled()
        {
            // The stand at (0, 3) is scaled 0.8 in x. Only the hat has a tilted sprite; the cap
            // has none.
            string extra = "object Room/HatStand IEHatStand\nset Room/HatStand Transform.localPosition 0,3,4\nset Room/HatStand BoxCollider2D.size 1,1\nset Room/HatStand IEHatStand.scaleX 0.8\n"
                + "object Room/Hat IOHats SpriteRenderer\nset Room/Hat Transform.localPosition -3,-3,2\nset Room/Hat BoxCollider2D.size 1,0.4\nset Room/Hat IOHats.tiltedHat Sprites/hat_tilted\n"
                + "object Room/Cap IOHats SpriteRenderer\nset Room/Cap Transform.localPosition 3,-3,2\nset Room/Cap BoxCollider2D.size 1,0.4\n";
            // Both hats are dropped on the same stand point (0, 3.2), the hat first.
            string output = Play(Drag("-3 -3", "0 3.2") + "show Room/Hat\n" + Drag("3 -3", "0 3.2") + "show Room/Cap\n", extra);
            // The accepted hat takes the stand's position and z, the 0.8 x scale and its tilted
            // sprite.
            Assert.Contains("Room/Hat: active at (-0.00, 3.00, 4.00) scaled (0.80, 1.00, 1.00) in HatStand | sprite Sprites/hat_tilted", output);
            // The stand already holds one hat, so the cap stays in the scene at the drop point
            // with its sprite unchanged.
            Assert.EndsWith("Room/Cap: active at (0.00, 3.20, 9.00) in scene | sprite none\n", output);
        }

        [Fact]
        public void WeighingMachineShowsTheWeightUntilTheItemIsTaken()
        {
            // The machine shows the weight through a TextMeshPro child wired by reference.
            string extra = "object Room/Scale IEWeighMachine\nset Room/Scale Transform.localPosition 0,3,4\nset Room/Scale BoxCollider2D.size 2,0.3\n"
                + "object Room/Scale/Display TMPro.TextMeshProUGUI\nset Room/Scale IEWeighMachine.weighingText @Room/Scale/Display\n";
            // The display is read before the apple arrives, after it is put on, and after it is
            // dragged off to (-3, -3).
            string output = Play("show Room/Scale/Display\n" + Drag("3 1.35", "0 3.3") + "show Room/Scale/Display\n" + Drag("0 3", "-3 -3") + "show Room/Scale/Display\n", extra);
            // StartsWith pins the empty reading as the first output, before any drag prints
            // anything.
            Assert.StartsWith("Room/Scale/Display: active at (0.00, 3.00, 4.00) in Scale | text \"0.00\"", output);
            // With the apple on the scale the display reads 10.00.
            Assert.Contains("Scale | text \"10.00\"", output);
            // Taking the apple off returns the display to 0.00.
            Assert.EndsWith("Scale | text \"0.00\"\n", output);
        }

        [Fact]
        public void ScannerScansAndThePaymentMachineShowsAnAmount()
        {
            // The scanner's beam animator and the till's number text are wired by reference, and
            // the till is static so it can be tapped without being carried.
            string extra = "object Room/Scanner IEScanner\nset Room/Scanner Transform.localPosition 0,3,4\nset Room/Scanner BoxCollider2D.size 2,0.3\n"
                + "object Room/Scanner/Beam Animator\nset Room/Scanner IEScanner.scanningAnim @Room/Scanner/Beam\n"
                + "object Room/Till IOPaymentMachine\nset Room/Till Transform.localPosition 5,-3,4\nset Room/Till IOPaymentMachine.isStatic true\n"
                + "object Room/Till/Screen TMPro.TextMeshProUGUI\nset Room/Till IOPaymentMachine.numberText @Room/Till/Screen\n";
            // The apple is dropped on the scanner, then the till at (5, -3) is tapped and read 0.1
            // s later.
            string output = Play(Drag("3 1.35", "0 3.3") + "show Room/Scanner\nshow Room/Scanner/Beam\ntap 5 -3\nwait 0.1\nshow Room/Till\nshow Room/Till/Screen\n", extra);
            // Scanning plays the scanner sound and starts the beam animation at anim0.
            Assert.Contains("Room/Scanner: active at (0.00, 3.00, 4.00) in Room | sound Audio/barcode scanner playing\nRoom/Scanner/Beam: active at (0.00, 3.00, 4.00) in Scanner | animator anim0", output);
            Assert.Contains("Room/Till: active at (5.00, -3.00, 4.00) in Room | sound Audio/cash machine playing", output);
            // The regex accepts any whole-dollar amount at the very end of the output, so the
            // exact figure is not pinned.
            Assert.Matches(@"Till \| text ""\$[0-9]+\.00""\n$", output);
        }

        [Fact]
        public void TrolleyCarriesWhatIsPutInItsBasket()
        {
            // The basket is a child of the trolley at local (0, 0.2, -0.2) with localY 0.3.
            string extra = "object Room/Trolley IOTrolly\nset Room/Trolley Transform.localPosition 0,-3,3\nset Room/Trolley BoxCollider2D.size 2,1.5\n"
                + "object Room/Trolley/Basket IETrollyContainer\nset Room/Trolley/Basket Transform.localPosition 0,0.2,-0.2\nset Room/Trolley/Basket BoxCollider2D.size 1.8,0.4\n"
                + "set Room/Trolley/Basket IETrollyContainer.localY 0.3\n";
            // The apple goes into the basket first; the trolley is then picked at (-0.8, -3.5),
            // below the basket, and moved to (3, -3.5).
            string output = Play("show Room/Trolley\n" + Drag("3 1.35", "0 -2.5") + "show Room/Apple\n" + Drag("-0.8 -3.5", "3 -3.5") + "show Room/Trolley\nshow Room/Apple\n", extra);
            // The apple is under Basket at the drop point, z 2.79.
            Assert.Contains("Room/Apple: active at (0.00, -2.50, 2.79) in Basket", output);
            // Worked: the finger moved 3 - (-0.8) = 3.8 in x, so the trolley goes from x 0 to
            // 3.80, and the apple moves with it as a basket child while the trolley sound plays.
            Assert.Contains("Room/Trolley: active at (3.80, -3.00, 2.25) in scene | sound Audio/trolly playing\nRoom/Apple: active at (3.80, -2.50, 2.04) in Basket", output);
        }

        [Fact]
        public void PlatesStackAndTakeFoodAndTheBasketTakesItemsOnTop()
        {
            // Two plates with localY 0.3, food, and a food basket with localY -0.1 and localZ
            // -0.1.
            string extra = "object Room/Plate IOPlate SpriteRenderer\nset Room/Plate Transform.localPosition 0,-3,3\nset Room/Plate BoxCollider2D.size 1.2,0.3\nset Room/Plate IOPlate.localY 0.3\n"
                + "object Room/Plate2 IOPlate SpriteRenderer\nset Room/Plate2 Transform.localPosition 3,-3,3\nset Room/Plate2 BoxCollider2D.size 1.2,0.3\nset Room/Plate2 IOPlate.localY 0.3\n"
                + "object Room/Soup IOFood SpriteRenderer\nset Room/Soup Transform.localPosition -3,-3,2\nset Room/Soup BoxCollider2D.size 0.6,0.4\n"
                + "object Room/Basket IOFoodBasket SpriteRenderer\nset Room/Basket Transform.localPosition -5,3,3\nset Room/Basket BoxCollider2D.size 1.5,0.6\n"
                + "set Room/Basket IOFoodBasket.localY -0.1\nset Room/Basket IOFoodBasket.localZ -0.1\n";
            // Soup onto the first plate, the second plate onto the first, and the apple into the
            // food basket.
            string output = Play(Drag("-3 -3", "0 -2.7") + "show Room/Soup\n" + Drag("3 -3", "0 -2.9") + "show Room/Plate2\n" + Drag("3 1.35", "-5 3.5") + "show Room/Apple\n", extra);
            // Worked: the plate is at y -3 with localY 0.3, so the soup is expected at y -2.70 as
            // a Plate child.
            Assert.Contains("Room/Soup: active at (-0.00, -2.70, 3.00) in Plate", output);
            // The second plate stacks at the same -2.70 height inside the first plate.
            Assert.Contains("Room/Plate2: active at (0.00, -2.70, 3.00) in Plate", output);
            // The basket is at z 3 with localZ -0.1, giving the expected z 2.90.
            Assert.EndsWith("Room/Apple: active at (-5.00, 3.45, 2.90) in Basket | sprite none\n", output);
        }
    
        [Fact]
        public void TeaMachineRecoloursForTheOtherDrink()
        {
            // Setting the glass id to 37 before placing it checks the other drink's colour.
            string output = Play("set Room/Glass IOGlass.id 37\n" + Drag("-3 3", "6 2.6") + "show Room/TeaLiquid\n", Glass + Tea);
            // The liquid's colour changes from the brown set in Tea to (0.8, 0.2, 0).
            Assert.EndsWith("Room/TeaLiquid: active at (0.00, 0.00, 0.00) in Room | sprite none RGBA(0.800, 0.200, 0.000, 1.000)\n", output);
        }

        [Fact]
        public void ToyOnTheGiftPaperIsWrappedIntoAGiftBox()
        {
            // The Box object is registered as the GiftBox asset and assigned to the paper along
            // with the poof animator. Teddy is placed at (-3, 2, 2), where it is expected to
            // return.
            string extra = "object Box IOSObject\nasset GiftBox Box\nobject Room/Paper IOGiftPaper SpriteRenderer\nset Room/Paper Transform.localPosition 0,-3,3\n"
                + "set Room/Paper BoxCollider2D.size 2,0.4\nset Room/Paper IOGiftPaper.localY 0.3\nset Room/Paper IOGiftPaper.GiftBox @Box\nobject Room/Poof Animator\n"
                + "set Room/Paper IOGiftPaper.PoofAnim @Room/Poof\nset Room/Paper IOGiftPaper.straightGiftPaper Sprites/paper_straight\n"
                + "object Room/Teddy IOToys SpriteRenderer\nset Room/Teddy Transform.localPosition -3,2,2\nset Room/Teddy BoxCollider2D.size 0.6,0.6\n";
            // Waits of 0.6, 1 and 3 s read the wrapping in stages: right after the drop, at the
            // poof, once the box appears, and when the toy comes back.
            string output = Play(Drag("-3 2", "0 -2.8") + "show Room/Paper/Teddy\nwait 0.6\nshow Room/Poof\nshow Room/Paper\nwait 1\nshow Room/Box\nshow Room/Paper\nwait 3\nshow Room/Teddy\n", extra);
            // The toy becomes an inactive child of Paper at y -2.70, the paper's y plus localY
            // 0.3.
            Assert.Contains("Room/Paper/Teddy: inactive at (-0.00, -2.70, 3.00) in Paper", output);
            // By 0.6 s the analytics line for the created box is logged and the poof plays anim0.
            Assert.Contains("Analytics: Super Market: GiftBoxCreated  | Box created for Teddy (SuperMarket.Object.IOToys)\nRoom/Poof: active at (0.00, 0.00, 0.00) in Room | animator anim0", output);
            // The box takes the paper's position (0, -3, 3) and the paper turns inactive.
            Assert.Contains("Room/Box: active at (0.00, -3.00, 3.00) in Room\nRoom/Paper: inactive", output);
            // After 3 s Teddy is back at x -3 and y 2 as a scene object, with z 7.70.
            Assert.EndsWith("Room/Teddy: active at (-3.00, 2.00, 7.70) in scene | sprite none\n", output);
        }

        [Fact]
        public void GiftPaperHangsOnItsHandleButALowOneIsLeftAsItWas()
        {
            // The paper starts with the rested sprite and has one child collider for each pose;
            // the handle sits at (4, 2).
            string extra = "object Room/Paper IOGiftPaper SpriteRenderer\nset Room/Paper Transform.localPosition 0,-3,3\nset Room/Paper BoxCollider2D.size 2,0.4\n"
                + "set Room/Paper IOGiftPaper.straightGiftPaper Sprites/paper_straight\nset Room/Paper SpriteRenderer.sprite Sprites/paper_rested\n"
                + "object Room/Paper/StraightGiftPaperCollider BoxCollider2D\nobject Room/Paper/RestedGiftPaperCollider BoxCollider2D\n"
                + "object Room/Handle IEGiftPaperHandle\nset Room/Handle Transform.localPosition 4,2,4\nset Room/Handle BoxCollider2D.size 1,1\n";
            // First drop at y 1.35, below the handle; the paper is then dragged back to (0, -3)
            // and dropped again higher, at y 2.2.
            string output = Play(Drag("0 -3", "4 1.35") + "show Room/Paper\n" + Drag("4 1.35", "0 -3") + Drag("0 -3", "4 2.2") + "show Room/Handle/Paper\n", extra);
            // The low drop leaves the paper a scene object with its rested sprite.
            Assert.Contains("Room/Paper: active at (4.00, 1.35, 7.15) in scene | sprite Sprites/paper_rested\n", output);
            // The higher drop hangs it as a Handle child at the handle's position, its collider
            // switched off and its sprite straight.
            Assert.EndsWith("Room/Handle/Paper: active at (4.00, 2.00, 4.00) in Handle | collider off | sprite Sprites/paper_straight\n", output);
        }

        [Fact]
        public void BinTrashesFoodThatComesBackAndTakesNothingWhileClosed()
        {
            // The bin has baseLine (0, 0.75, -0.1); the lid starts away from it at (6, 2); the
            // soup starts at (1, -4, 2).
            string extra = "object Room/Bin IODustbin\nset Room/Bin Transform.localPosition 6,-3,3\nset Room/Bin BoxCollider2D.size 1.5,1.5\nset Room/Bin IODustbin.baseLine 0,0.75,-0.1\n"
                + "object Room/Lid IODustbinTop\nset Room/Lid Transform.localPosition 6,2,3\nset Room/Lid BoxCollider2D.size 1.6,0.3\n"
                + "object Room/Soup IOFood SpriteRenderer\nset Room/Soup Transform.localPosition 1,-4,2\nset Room/Soup BoxCollider2D.size 0.6,0.4\n";
            // The soup is binned and read again after 4.5 s. The lid is then put on, the apple
            // dropped on the closed bin, the lid lifted back to (6, 2), and the apple nudged to
            // (5.8, -3.1).
            string output = Play(Drag("1 -4", "6 -3") + "show Room/Bin\nshow Room/Soup\nwait 4.5\nshow Room/Soup\n" + Drag("6 2", "6 -2.4") + "show Room/Lid\n"
                + Drag("3 1.35", "6 -3") + "show Room/Apple\n" + Drag("6 -2.2", "6 2") + Drag("6 -3", "5.8 -3.1") + "show Room/Apple\n", extra);
            // Binned food plays the trash sound and is moved to y -25, z 10 with zero alpha.
            Assert.Contains("Room/Bin: active at (6.00, -3.00, 3.00) in Room | sound Audio/trash playing\nRoom/Soup: active at (6.00, -25.00, 10.00) in scene | sprite none RGBA(1.000, 1.000, 1.000, 0.000)", output);
            // After 4.5 s the soup is back at its starting x and y with z 1.80, visible again.
            Assert.Contains("Room/Soup: active at (1.00, -4.00, 1.80) in scene | sprite none\n", output);
            // The lid sits in Bin at y -2.10, though it was let go at -2.4.
            Assert.Contains("Room/Lid: active at (6.00, -2.10, 2.89) in Bin", output);
            // While the lid is on, the apple stays a scene object on the bin and is not trashed.
            Assert.Contains("Room/Apple: active at (6.00, -3.00, 2.75) in scene", output);
            // With the lid off, the nudged apple is trashed like the soup, at y -25 and z 10 with
            // zero alpha.
            Assert.EndsWith("Room/Apple: active at (5.80, -25.00, 10.00) in scene | sprite none RGBA(1.000, 1.000, 1.000, 0.000)\n", output);
        }

        [Fact]
        public void SmallTableOnAShelfDropsItsCharacter()
        {
            // The table has baseLine (0, 0.5, -0.1); the table shelf at (5, 3) is 3 wide with
            // localY 0.7.
            string extra = "object Room/SmallTable IOSmallTable\nset Room/SmallTable Transform.localPosition 2,-3,3\nset Room/SmallTable BoxCollider2D.size 1.5,1\n"
                + "set Room/SmallTable IOSmallTable.baseLine 0,0.5,-0.1\nobject Room/TableShelf IETableShelf\nset Room/TableShelf Transform.localPosition 5,3,4\n"
                + "set Room/TableShelf BoxCollider2D.size 3,0.3\nset Room/TableShelf IETableShelf.localY 0.7\n";
            // The shopper is seated on the table, the apple tried on it, and the table then picked
            // at (2.6, -3.3) and carried to the shelf.
            string output = Play(Drag("-6 -2", "2 -2") + "show Room/Shopper\n" + Drag("3 1.35", "2 -2.7") + "show Room/Apple\n" + Drag("2.6 -3.3", "5 3.2")
                + "show Room/SmallTable\nshow Room/Shopper\n", extra);
            // The shopper is a SmallTable child at y -1.50 after being let go at -2.
            Assert.Contains("Room/Shopper: active at (2.00, -1.50, 2.90) in SmallTable", output);
            // The apple is refused and stays in the scene at the drop point.
            Assert.Contains("Room/Apple: active at (2.00, -2.70, 3.05) in scene", output);
            // Worked: the shelf is at y 3 with localY 0.7, so the table is expected at y 3.70, and
            // its x is 4.40, not 5.
            Assert.Contains("Room/SmallTable: active at (4.40, 3.70, 3.99) in TableShelf", output);
            // Once the table is on the shelf, the shopper is a scene object again at (4.40, 1.50).
            Assert.EndsWith("Room/Shopper: active at (4.40, 1.50, 6.00) in scene\n", output);
        }

        [Fact]
        public void TapsSwitchLightsDoorsMusicToysAndInstruments()
        {
            // A lamp with on and off children, and a fridge door whose shelf is in its iEShelves
            // list. A Music source tagged Player, a speaker with an open clip, and static toy and
            // instrument that can be tapped. A box for the fridge shelf.
            string extra = "object Room/Lamp IOLight\nset Room/Lamp Transform.localPosition -6,3,4\nobject Room/Lamp/LightOn\nobject Room/Lamp/LightOff\n"
                + "object Room/Fridge\nobject Room/Fridge/Door IOOpenDoor\nset Room/Fridge/Door BoxCollider2D.size 1.5,2\nobject Room/Fridge/Door/open\nobject Room/Fridge/Door/close\n"
                + "set Room/Fridge/Door IOOpenDoor.open @Room/Fridge/Door/open\nset Room/Fridge/Door IOOpenDoor.close @Room/Fridge/Door/close\n"
                + "object Room/Fridge/Shelf IEShelf\nset Room/Fridge/Shelf BoxCollider2D.size 1.5,0.3\nset Room/Fridge/Shelf Transform.localPosition 0,-0.5,0.5\n"
                + "set Room/Fridge/Door IOOpenDoor.iEShelves [@Room/Fridge/Shelf]\nset Room/Fridge Transform.localPosition -3,3,0\n"
                + "object Music AudioSource\nset Music GameObject.tag Player\nobject Room/Speaker IOSpeakerTap\nset Room/Speaker Transform.localPosition 1,3,4\n"
                + "object Room/Speaker/open\nobject Room/Speaker/close\nset Room/Speaker IOSpeakerTap.open @Room/Speaker/open\nset Room/Speaker IOSpeakerTap.close @Room/Speaker/close\n"
                + "set Room/Speaker IOSpeakerTap.openClip Audio/song\nobject Room/Teddy IOToys SpriteRenderer Animator\nset Room/Teddy Transform.localPosition 4,3,4\nset Room/Teddy IOToys.isStatic true\n"
                + "object Room/Drum IOMusicalInstrument SpriteRenderer Animator\nset Room/Drum Transform.localPosition 6,3,4\nset Room/Drum IOMusicalInstrument.isStatic true\n"
                + "set Room/Drum IOMusicalInstrument.tapClip Audio/drum\nobject Room/Box IOSObject\nset Room/Box Transform.localPosition 0,-4,2\nset Room/Box BoxCollider2D.size 0.4,0.4\n";
            // Each tap is read 0.1 s later, except the speaker taps, which wait 2.5 s. The apple
            // is tried on the fridge shelf before the door is tapped open; the box goes in after.
            string output = Play("show Room/Lamp/LightOn\ntap -6 3\nwait 0.1\nshow Room/Lamp\nshow Room/Lamp/LightOn\n" + Drag("3 1.35", "-3 2.6") + "show Room/Apple\n"
                + "tap -3 3.5\nwait 0.1\nshow Room/Fridge/Door\n" + Drag("0 -4", "-3 2.6") + "show Room/Fridge/Shelf/Box\ntap 1 3\nwait 2.5\nshow Room/Speaker\nshow Music\n"
                + "tap 1 3\nwait 2.5\nshow Room/Speaker\nshow Music\ntap 4 3\nwait 0.1\nshow Room/Teddy\ntap 6 3\nwait 0.1\nshow Room/Drum\n", extra);
            // Before the tap the lamp's LightOn child is inactive.
            Assert.Contains("Room/Lamp/LightOn: inactive", output);
            // The tap plays the light sound and turns LightOn active.
            Assert.Contains("Room/Lamp: active at (-6.00, 3.00, 4.00) in Room | sound Audio/light tap playing\nRoom/Lamp/LightOn: active", output);
            // With the door still closed the apple is refused by the fridge shelf and stays in the
            // scene.
            Assert.Contains("Room/Apple: active at (-3.00, 2.60, 8.35) in scene", output);
            // The tap at (-3, 3.5) opens the door with its slider sound.
            Assert.Contains("Room/Fridge/Door: active at (-3.00, 3.00, 1.00) in Fridge | sound Audio/fridge door slider open playing", output);
            // Worked: fridge (-3, 3, 0) plus shelf (0, -0.5, 0.5) gives (-3, 2.5, 0.5); the box is
            // expected at that point with z 0.49.
            Assert.Contains("Room/Fridge/Shelf/Box: active at (-3.00, 2.50, 0.49) in Shelf", output);
            // The first speaker tap loops the song, and the Player-tagged Music source shows
            // volume 0.0.
            Assert.Contains("Room/Speaker: active at (1.00, 3.00, 4.00) in Room | sound Audio/song looping\nMusic: active at (0.00, 0.00, 0.00) in scene | volume 0.0", output);
            // The second tap stops the speaker; neither it nor Music prints a sound or volume
            // part.
            Assert.Contains("Room/Speaker: active at (1.00, 3.00, 4.00) in Room\nMusic: active at (0.00, 0.00, 0.00) in scene\n", output);
            // Tapping the static toy loops the gift wrap sound and plays anim0.
            Assert.Contains("Room/Teddy: active at (4.00, 3.00, 4.00) in Room | sound Audio/gift wrap sound looping | sprite none | animator anim0", output);
            // Tapping the static drum plays its tap clip and anim0.
            Assert.EndsWith("Room/Drum: active at (6.00, 3.00, 4.00) in Room | sound Audio/drum playing | sprite none | animator anim0\n", output);
        }

        [Fact]
        public void LiftCarriesParcelsToTheOtherFloor()
        {
            // Sets up a second floor at y 20 with its own camera, ground and spawn point (2, -2).
            // The lift is a container with localY -0.5, opened by a button on a panel at (7, 2).
            // Its scene switch targets Floor2 through the button, and the main camera moves to x
            // 1.5.
            string extra = "object Camera2 Camera\nset Camera2 Transform.localPosition 0,20,-10\nobject Floor2 InteractiveSystem\nset Floor2 Transform.localPosition 0,20,0\n"
                + "set Floor2 BoxCollider2D.size 16,10\nset Floor2 InteractiveSystem.Camera @Camera2\nobject Room/Box IOSObject\nset Room/Box Transform.localPosition 0,-4,2\n"
                + "set Room/Box BoxCollider2D.size 0.4,0.4\nobject Floor2/Ground IEMainGround\nset Floor2/Ground Transform.localPosition 0,-3,5\n"
                + "set Floor2/Ground BoxCollider2D.size 16,4\nset Floor2 InteractiveSystem.mainGround @Floor2/Ground\nobject Floor2/Spawn\nset Floor2/Spawn Transform.localPosition 2,-2,0\n"
                + "object Room/Lift IELift\nset Room/Lift Transform.localPosition 5,2,4\nset Room/Lift BoxCollider2D.size 2,2\nset Room/Lift IELift.localY -0.5\n"
                + "object Room/LiftOpen\ncall Room/LiftOpen GameObject.SetActive false\nobject Room/LiftClosed\nobject Room/Panel\nset Room/Panel Transform.localPosition 7,2,4\n"
                + "object Room/Panel/Button IOLiftButton\nset Room/Panel/Button BoxCollider2D.size 0.5,0.5\nobject Room/Panel/Button/open\nobject Room/Panel/Button/close\n"
                + "set Room/Panel/Button IOLiftButton.open @Room/Panel/Button/open\nset Room/Panel/Button IOLiftButton.close @Room/Panel/Button/close\n"
                + "set Room/Panel/Button IOLiftButton.LiftDoorOpen @Room/LiftOpen\nset Room/Panel/Button IOLiftButton.LiftDoorClosed @Room/LiftClosed\nset Room/Panel/Button IOLiftButton.iELift @Room/Lift\n"
                + "object Room/Switch IOSceneSwitch_D\nset Room/Switch IOSceneSwitch_D.targetScene @Floor2\nset Room/Switch IOSceneSwitch_D.spawnPoint @Floor2/Spawn\n"
                + "set Room/Switch IOSceneSwitch_D.liftButton @Room/Panel/Button\nset Room/Lift IELift.sceneSwitch @Room/Switch\nset Camera Transform.localPosition 1.5,0,-10\n";
            // The apple is tried on the lift while closed, then the button is tapped and the box
            // put in. The switch check is called directly; readings follow 0.5 s and a further 1 s
            // later.
            string output = Play(Drag("3 1.35", "5 1.6") + "show Room/Apple\ntap 7 2\nwait 0.1\nshow Room/LiftOpen\n" + Drag("0 -4", "5 1.6") + "show Room/Lift/Box\n"
                + "call Room/Switch IOSceneSwitch_D.CheckBeforeSceneSwitch\nwait 0.5\nshow Room/LiftClosed\nshow Room\nwait 1\nshow Room\nshow Floor2\nshow Floor2/Box\nshow Camera2\n", extra);
            // While the lift is closed it refuses the apple.
            Assert.Contains("Room/Apple: active at (5.00, 1.60, 7.35) in scene", output);
            // Worked: lift y 2 plus localY -0.5 gives the box's expected y 1.50 as a Lift child.
            Assert.Contains("Room/Lift/Box: active at (5.00, 1.50, 3.99) in Lift", output);
            // At 0.5 s the lift door is closed again and the room is still active.
            Assert.Contains("Room/LiftClosed: active at (0.00, 0.00, 0.00) in Room\nRoom: active", output);
            // By 1.5 s the switch is logged and the room is inactive.
            Assert.Contains("Analytics: Super Market: Switch Scene | Scene | Floor2\nRoom: inactive", output);
            // Worked: Floor2 (0, 20) plus spawn (2, -2) puts the box at (2, 18). Camera2 is
            // expected at x 1.50, the main camera's x set in extra.
            Assert.EndsWith("Floor2/Box: active at (2.00, 18.00, 4.88) in Floor2\nCamera2: active at (1.50, 20.00, -10.00) in scene\n", output);
        }

        [Fact]
        public void SceneSwitchSendsItsParcelsWithoutTheLift()
        {
            // A second floor reusing the main camera, with its own ground and spawn point, and a
            // plain switch rather than the lift one.
            string extra = "object Floor2 InteractiveSystem\nset Floor2 Transform.localPosition 0,20,0\nset Floor2 BoxCollider2D.size 16,10\nset Floor2 InteractiveSystem.Camera @Camera\n"
                + "object Floor2/Ground IEMainGround\nset Floor2/Ground Transform.localPosition 0,-3,5\nset Floor2/Ground BoxCollider2D.size 16,4\nset Floor2 InteractiveSystem.mainGround @Floor2/Ground\n"
                + "object Floor2/Spawn\nset Floor2/Spawn Transform.localPosition 2,-2,0\nobject Room/Switch IOSceneSwitch\nset Room/Switch IOSceneSwitch.targetScene @Floor2\n"
                + "set Room/Switch IOSceneSwitch.spawnPoint @Floor2/Spawn\n";
            // The apple is queued with SendParcel, then Switch is called; the results are read 1 s
            // later.
            string output = Play("call Room/Switch IOSceneSwitch.SendParcel @Room/Apple\ncall Room/Switch IOSceneSwitch.Switch\nwait 1\nshow Room\nshow Floor2/Apple\n", extra);
            // As with the lift, the parcel appears under Floor2 at spawn (2, 18), after the switch
            // is logged and the room made inactive.
            Assert.EndsWith("Analytics: Super Market: Switch Scene | Scene | Floor2\nRoom: inactive at (0.00, 0.00, 0.00) in scene\nFloor2/Apple: active at (2.00, 18.00, 4.88) in Floor2 | sprite none\n", output);
        }

        [Fact]
        public void EscalatorCarriesAnItemAndLetsGoWhenItIsGrabbed()
        {
            // The escalator moves between From (2, -3, 3) and To (6, 3, 3), and has a scene switch
            // set.
            string extra = "object Room/Escalator IEElevator\nset Room/Escalator Transform.localPosition 3,-3,4\nset Room/Escalator BoxCollider2D.size 3,1\n"
                + "object Room/From\nset Room/From Transform.localPosition 2,-3,3\nobject Room/To\nset Room/To Transform.localPosition 6,3,3\n"
                + "set Room/Escalator IEElevator.moveFrom @Room/From\nset Room/Escalator IEElevator.moveTo @Room/To\nobject Room/Switch IOSceneSwitch\n"
                + "set Room/Escalator IEElevator.sceneSwitch @Room/Switch\n";
            // After the apple is put on, the escalator is read at once and after 1 s. The apple is
            // dragged from the top back down, then grabbed at (4, 0.25), the first point read, and
            // held at (-5, 3) for 1.5 s before lifting.
            string output = Play(Drag("3 1.35", "3 -2.8") + "show Room/Escalator/Apple\nshow Room/Escalator\nwait 1\nshow Room/Escalator/Apple\n"
                + Drag("6 3.25", "3 -2.8") + "down 4 0.25\nmove -5 3\nwait 1.5\nshow Apple\nup -5 3\n", extra);
            // On the escalator the apple becomes its child at (4, 0.25, 3) while the escalator
            // sound plays.
            Assert.Contains("Room/Escalator/Apple: active at (4.00, 0.25, 3.00) in Escalator | sprite none\nRoom/Escalator: active at (3.00, -3.00, 4.00) in Room | sound Audio/escalator playing", output);
            // After 1 s it has moved to (6, 3.25, 3).
            Assert.Contains("Room/Escalator/Apple: active at (6.00, 3.25, 3.00) in Escalator", output);
            // Once grabbed, the apple is no longer under Room or the escalator. The root-level
            // path and z -45 show it held by the finger.
            Assert.EndsWith("Apple: active at (-5.00, 3.00, -45.00) in scene | sprite none\n", output);
        }

        [Fact]
        public void ConveyorBeltScrollsItsTexture()
        {
            // The belt has four corner children; from x -2 to 2 they span 4 units, 1 unit high.
            string extra = "object Room/Belt IEMovingConveyorBelt MeshFilter\nobject Room/Belt/TL\nset Room/Belt/TL Transform.localPosition -2,0.5,0\n"
                + "object Room/Belt/BL\nset Room/Belt/BL Transform.localPosition -2,-0.5,0\nobject Room/Belt/BR\nset Room/Belt/BR Transform.localPosition 2,-0.5,0\n"
                + "object Room/Belt/TR\nset Room/Belt/TR Transform.localPosition 2,0.5,0\nset Room/Belt IEMovingConveyorBelt.topLeft @Room/Belt/TL\n"
                + "set Room/Belt IEMovingConveyorBelt.bottomLeft @Room/Belt/BL\nset Room/Belt IEMovingConveyorBelt.bottomRight @Room/Belt/BR\nset Room/Belt IEMovingConveyorBelt.topRight @Room/Belt/TR\n";
            // Move is called once with -1 between two readings of the belt.
            string output = Play("show Room/Belt\ncall Room/Belt IEMovingConveyorBelt.Move -1\nshow Room/Belt\n", extra);
            // Equal, not Contains, so the two belt lines are the whole output. The corners' u
            // values go from 0 and 1 to 0.25 and 1.25, and v does not change.
            Assert.Equal("Room/Belt: active at (0.00, 0.00, 0.00) in Room | uv (0.00, 1.00) (0.00, 0.00) (1.00, 0.00) (1.00, 1.00)\n"
                + "Room/Belt: active at (0.00, 0.00, 0.00) in Room | uv (0.25, 1.00) (0.25, 0.00) (1.25, 0.00) (1.25, 1.00)\n", output);
        }
    }
}
