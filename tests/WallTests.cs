/*
 * Builds walls from resource paths in the composer scene and checks board layout, painter movement
 * and paint material, plus the scale helpers and the button press effect on bare GameObjects. Wall
 * reads the WallController of the index-th child of Host.levelParent, so walls are numbered in the
 * order their paths were passed to Host.Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WallTests
{
    static WallController Wall(int index) => Host.levelParent.transform.Cast<Transform>().ElementAt(index).GetComponent<WallController>();

    [Fact]
    public void ComposerScenePreparesItsWallsWithThePaintersHidden()
    {
        World.Fresh();
        Host.Start("ComposerScene", "Walls/4x5/12", "Walls/4x4/filled/1");
        // The painter shows as * in both boards, but its object stays inactive.
        Assert.Equal(".....\n.###.\n.###.\n*....", Host.Board(Wall(0)));
        Assert.Equal("####\n####\n####\n*...", Host.Board(Wall(1)));
        Assert.False(Wall(0).board.painter.gameObject.activeSelf);
    }

    [Fact]
    public void BoardIsBuiltFromItsScaleWithMarkersBlockingAndThePainterOnTheStartTile()
    {
        World.Fresh();
        Host.Start("ComposerScene", "Walls/7x5/3");
        BoardController board = Wall(0).board;
        // The 7x5 wall yields 35 tiles with 15 of them in use, and the painter starts on tile (0,
        // 0), which already counts as painted.
        Assert.Equal(35, board.tiles.Count);
        Assert.Equal(15, board.tiles.Count(t => t.isUsed));
        Assert.True(board.GetTile(0, 0).isPainterStartTile && board.GetTile(0, 0).isPainted);
        Assert.Equal((0, 0), (board.painter.x_pos, board.painter.z_pos));
        Assert.Null(board.GetTile(5, 0));
    }

    [Fact]
    public void SwipeSlidesToTheLastFreeTileAndABlockedFirstStepFails()
    {
        World.Fresh();
        Host.Start("ComposerScene", "Walls/4x5/filled/2");
        WallController wall = Wall(0);
        // The movement events are static, so the handlers are kept in locals and removed in
        // finally; left attached, they would keep collecting moves from later tests.
        List<BoardController.MOVE_SIDE> failed = new List<BoardController.MOVE_SIDE>(), moved = new List<BoardController.MOVE_SIDE>();
        BoardController.OnFailedMovement onFailed = failed.Add;
        BoardController.OnSuccessMovement onMoved = moved.Add;
        BoardController.onFailedMovement += onFailed;
        BoardController.onSuccessMovement += onMoved;
        try
        {
            // Up is blocked at the first step, so the move fails and the board is unchanged.
            wall.board.MovePainter(BoardController.MOVE_SIDE.UP);
            Host.Run(60);
            Assert.Equal(new[] { BoardController.MOVE_SIDE.UP }, failed);
            Assert.Equal("#####\n#####\n#####\n*....", Host.Board(wall));

            wall.board.MovePainter(BoardController.MOVE_SIDE.RIGHT);
            // Success is reported as soon as the move starts, before any frame runs. Painting
            // finishes only after Host.Run advances frames, leaving the painter on (4, 0), the
            // last free tile to the right.
            Assert.Equal(new[] { BoardController.MOVE_SIDE.RIGHT }, moved);
            Assert.False(wall.isFullyPainted);
            Host.Run(60);
            Assert.Equal((4, 0), (wall.board.painter.x_pos, wall.board.painter.z_pos));
            Assert.True(wall.isFullyPainted);
        }
        finally
        {
            BoardController.onFailedMovement -= onFailed;
            BoardController.onSuccessMovement -= onMoved;
        }
    }

    [Fact]
    public void PainterTakesTheAtlasCellOfItsPaint()
    {
        World.Fresh();
        GameObject painter = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Painter"));
        painter.GetComponent<CharacterColorController>().changeColor(Var.WALL_PAINT.RED);
        foreach (Transform part in painter.transform)
        {
            Material material = part.GetComponent<MeshRenderer>().material;
            // Red is expected to give every child part the offset (0.25, 0.75) with an x scale of
            // 0.25.
            Assert.Equal((0.25f, 0.75f, 0.25f), (material.mainTextureOffset.x, material.mainTextureOffset.y, material.mainTextureScale.x));
        }
    }

    [Fact]
    public void EditModeHelpersSetTheirScaleOnlyWhenNotPlaying()
    {
        World.Fresh();
        GameObject parent = new GameObject(), other = new GameObject();
        parent.transform.localScale = new Vector3(2, 4, 5);
        other.transform.localScale = new Vector3(3, 1, 7);
        GameObject board = new GameObject();
        board.transform.localScale = new Vector3(5.7f, 1, 4.2f);
        board.AddComponent<BoardScaleHelper>();
        GameObject[] scaled = { new GameObject(), new GameObject(), new GameObject(), new GameObject() };
        scaled[0].AddComponent<FixedScale>().parent = parent;
        scaled[1].AddComponent<FixedScale_Y>().parent = parent;
        FixedScale_Y_X yx = scaled[2].AddComponent<FixedScale_Y_X>();
        yx.parent_X_Y = parent;
        yx.parent_Z = other;
        FixedScale_Y_Z yz = scaled[3].AddComponent<FixedScale_Y_Z>();
        yz.parent = parent;
        yz.parent2 = other;

        // While playing, a frame leaves every scale at its set or default value.
        Player.Frame();
        Assert.Equal("(5.70, 1.00, 4.20)", board.transform.localScale.ToString());
        Assert.All(scaled, go => Assert.Equal("(1.00, 1.00, 1.00)", go.transform.localScale.ToString()));

        // isPlaying is restored right after the frame, so later code runs in play mode again.
        Application.isPlaying = false;
        Player.Frame();
        Application.isPlaying = true;
        // The board's x and z are cut to whole numbers: 5.7 becomes 5 and 4.2 becomes 4.
        Assert.Equal("(5.00, 1.00, 4.00)", board.transform.localScale.ToString());
        // With parent (2, 4, 5) and other (3, 1, 7), y is 1/4 = 0.25 for all four. FixedScale
        // inverts every parent axis, and FixedScale_Y keeps the parent's x and z. FixedScale_Y_X
        // inverts the parent's x and takes z from other, while FixedScale_Y_Z takes x from other
        // and inverts the parent's z.
        Assert.Equal(new[] { "(0.50, 0.25, 0.20)", "(2.00, 0.25, 5.00)", "(0.50, 0.25, 7.00)", "(3.00, 0.25, 0.20)" },
            scaled.Select(go => go.transform.localScale.ToString()));
    }

    [Fact]
    public void ButtonScaleShrinksItsContentWhilePressedOnAnEnabledButton()
    {
        World.Fresh();
        GameObject go = new GameObject(), content = new GameObject();
        Button button = go.AddComponent<Button>();
        ButtonScale scale = go.AddComponent<ButtonScale>();
        scale.content_sprite = content;

        // The handlers are called with null event data. Pressing shrinks the content to 0.9 and
        // releasing restores it to 1.
        scale.OnPointerDown(null);
        Assert.Equal("(0.90, 0.90, 0.90)", content.transform.localScale.ToString());
        scale.OnPointerUp(null);
        Assert.Equal("(1.00, 1.00, 1.00)", content.transform.localScale.ToString());

        button.enabled = false;
        // With the Button disabled, a press leaves the content at full size.
        scale.OnPointerDown(null);
        Assert.Equal("(1.00, 1.00, 1.00)", content.transform.localScale.ToString());
    }
}
