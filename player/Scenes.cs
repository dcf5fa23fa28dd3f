// The scenes' objects, as the scene files would hold them: the objects the scripts find, named as
// they and the player's commands refer to them, with their inspector values.
using UnityEngine;

static class Scenes {
	public static void Build(int level) {
		Make("Main Camera", 0, 0, -10).AddComponent<Camera>();
		switch (level) {
		case 0: Basketball(); break;
		case 1: BallBounce(); break;
		case 2: Breakout(); break;
		case 3: CatchTheCubes(); break;
		case 4: Deals(); break;
		case 5: Make("Partners", 0, 0).AddComponent<GUIPartners>(); break;
		case 6: Make("Util", 0, 0).AddComponent<Util>().map = Make("Map", 0, 0).AddComponent<OnlineMaps>(); break;
		}
	}

	static GameObject Make(string name, float x, float y, float z = 0, GameObject parent = null, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, z);
		if (parent) g.transform.parent = parent.transform;
		return g;
	}

	static void Basketball() {
		Make("Equipment", 0, 3, 10);
		GameObject hoop = Make("Hoop", 0, 2, 10);
		hoop.AddComponent<Collider>();
		BasketballScoring scoring = hoop.AddComponent<BasketballScoring>();
		scoring.FUELine1 = "Swipe the ball into the hoop";
		scoring.FUELine2 = "Score before the clock runs out";
		Resources.Add("Games/Basketball/BallPrefab", BasketballBall());
		BasketballBall();
	}

	static GameObject BasketballBall() {
		GameObject ball = Make("bball", 0, -3, 2, tag: "GamePiece");
		ball.AddComponent<Rigidbody>().isKinematic = true;
		ball.AddComponent<Collider>();
		ball.AddComponent<BBall>();
		return ball;
	}

	static void BallBounce() {
		BallBounce game = Make("BallBounce", 0, 0).AddComponent<BallBounce>();
		game.levels = new GameObject[3];
		for (int i = 0; i < game.levels.Length; i++) {
			game.levels[i] = Make("Level" + i, 0, 0);
			for (int j = 0; j < 2; j++)
				Make("piece" + i + j, 1.5f * (2 * j - 1), 1 - i, 20, game.levels[i], "GamePiece").AddComponent<Collider2D>();
		}
		// Behind the pieces, which lie on the plane 30 from the camera.
		Make("goal", 0, 4, 21).AddComponent<Collider2D>();
		Make("perimeter", 0, 0, 21).AddComponent<Collider2D>().size = new Vector2(7, 10);
		Resources.Add("Games/BallBounce/ball", BouncingBall());
		BouncingBall();
	}

	static GameObject BouncingBall() {
		GameObject ball = Make("ball", 0, -3, 20);
		ball.AddComponent<Rigidbody2D>();
		ball.AddComponent<Collider2D>();
		ball.AddComponent<BallBounceControl>();
		return ball;
	}

	static void Breakout() {
		GameObject area = Make("PlayArea", 0, 0);
		area.AddComponent<Collider2D>().size = new Vector2(7, 10);
		Breakout game = area.AddComponent<Breakout>();
		game.FUELine1 = "Break all the blocks";
		game.FUELine2 = "Keep the ball in play";
		game.levels = new GameObject[6];
		for (int i = 0; i < game.levels.Length; i++) {
			game.levels[i] = Make("Level" + i, 0, 0);
			for (int j = 0; j < 2 + i % 3; j++) {
				GameObject block = Make("Block" + i + j, j - 2, 3, 0, game.levels[i], "GamePiece");
				block.AddComponent<Collider2D>();
				block.AddComponent<Block>();
			}
		}
		game.ball = Make("Ball", 0, -2);
		game.ball.AddComponent<Rigidbody2D>();
		game.ball.AddComponent<Collider2D>();
		game.ball.AddComponent<Ball>();
		GameObject paddle = Make("Paddle", 0, -4);
		paddle.AddComponent<Collider2D>();
		paddle.AddComponent<PaddleControl>();
		Make("BallIcon00", -3, 4.5f);
		Make("BallIcon01", -2.5f, 4.5f);
	}

	static void CatchTheCubes() {
		// The trigger below the play area.
		GameObject bottom = Make("SpawnCubes", 0, -7, 10);
		bottom.AddComponent<Collider>().size = new Vector2(20, 1);
		SpawnCubes spawner = bottom.AddComponent<SpawnCubes>();
		spawner.gamePiece00 = Piece("Cube");
		spawner.gamePiece01 = Piece("Sphere");
		spawner.gamePiece02 = Piece("Logo");
		GameObject cup = Make("Cup", 0, -3, 10);
		cup.layer = 10;
		cup.AddComponent<Renderer>().material.name = "CupMaterial (Instance)";
		cup.AddComponent<Collider>();
		cup.AddComponent<MoveCatcher>();
		GameObject catcher = Make("CupTrigger", 0, -2.7f, 10, cup);
		catcher.AddComponent<Collider>();
		catcher.AddComponent<CatchTrigger>();
		GameObject missed = Make("Missed", 0, 0, 10);
		missed.AddComponent<Collider>().size = new Vector2(7, 12);
		missed.AddComponent<CubeMissed>();
	}

	static GameObject Piece(string name) {
		GameObject piece = Make(name, 0, 0, 0, tag: "GamePiece");
		piece.AddComponent<Rigidbody>();
		piece.AddComponent<Collider>();
		return piece.ToPrefab();
	}

	static void Deals() {
		Make("UniWebView", 0, 0).AddComponent<UniWebView>();
		FindRectTransformOffsets offsets = Make("Offsets", 0, 0).AddComponent<FindRectTransformOffsets>();
		offsets.header = Make("Header", 0, 4.4f).AddComponent<RectTransform>();
		offsets.header.rect = new Rect(0, 0, 640, 120);
		offsets.footer = Make("Footer", 0, -4.5f).AddComponent<RectTransform>();
		offsets.footer.rect = new Rect(0, 0, 640, 96);
		WebView web = Make("WebView", 0, 0).AddComponent<WebView>();
		web.scanQRButtonInDeals = Make("ScanQRButtonInDeals", -1, -4);
		web.scanQRButtonInRewards = Make("ScanQRButtonInRewards", 1, -4);
		web.scanQRButtonInDeals.SetActive(false);
		web.scanQRButtonInRewards.SetActive(false);
		web.dealsTab = Make("DealsTab", 0, -4.5f).AddComponent<RectTransform>();
	}
}
