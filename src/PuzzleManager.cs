using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Analytics;

/// <summary>
/// Drives one puzzle level. It draws the board from the level map, counts moves, points to hinted
/// moves, and shows the end, game over and pause menus.
/// </summary>
public class PuzzleManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so other scripts can reach the manager. If several exist, the last one to wake
	/// wins.
	/// </summary>
	public static PuzzleManager instance;
	/// <summary>
	/// Режим помощи (если = true, отображать направление хода).
	/// </summary>
	public bool helpMode = false;
	/// <summary>
	/// Режим обучения (если = true, отображать, куда будет передвинуто положение ручки).
	/// </summary>
	public bool studyMode = false;
    /// <summary>
    /// Указатель на следующий ход.
    /// </summary>
	private GameObject solutionPointer;
    /// <summary>
    /// Количество ходов помощи.
    /// </summary>
	private int helpCounter;

    public Sprite diodeRed;
    public Sprite diodeGreen;

    /// <summary>
    /// Filled in Start from the children of LevelManager. levelNum indexes this array.
    /// </summary>
    public Level[] l; // THE LEVELS
    public int levelNum; // Level number
    protected Text score;
    /// <summary>
    /// Counts down from movesBronze and never goes below zero.
    /// </summary>
    protected int movesLeft;

	public float DELTA_Y = 0.25f;
	public float DELTA_X = 0.25f;

	/// <summary>
	/// Zero-based level indexes. The handle is usable from HANDLE_APPEARS on, and the
	/// HANDLE_APPEARS and BUTTONS_APPEAR levels open in help and study mode.
	/// </summary>
	public int HANDLE_APPEARS = 11;
	public int BUTTONS_APPEAR = 23;

	/// <summary>
	/// HideMenus waits on this so menus are hidden only after the board has been redrawn.
	/// </summary>
	private bool isDrawingLevel = false;
	private bool afterFirstGameOver = false;
	/// <summary>
	/// True until the first DrawLevel finishes. It makes DrawLevel show the level number and picks
	/// the solid rather than the transparent animation.
	/// </summary>
	private bool justLoaded = true;

	private PuzzleManager() {}

    protected int movesMade
    {
        // Moves spent so far, counted from the bronze limit. Example: movesBronze 10 and movesLeft
        // 7 give 3. This is also the hint step looked up in the solution.
        get { return l[levelNum].movesBronze - movesLeft; }
    }
    
    // Are run during the initialisation phase
    protected void Awake()
    {
        instance = this;
    }
    
    // Use this for initialisation
    protected void Start()
    {
        VideoController.SetLowFps();

        // Saved level index, or zero when nothing is saved.
        levelNum = PlayerPrefs.GetInt("CurrentLevel", 0);

        // Get Levels
        l = LevelManager.instance.gameObject.GetComponentsInChildren<Level>();
        score = GameObject.Find("Score").GetComponent<Text>();

		// Draw Level
        StartCoroutine("DrawLevel");
	}

	public static void Rate()
	{
		Debug.Log("Going to market");
		Application.OpenURL("market://details?id=YOUR_APP_ID");
	}


    public void Next()
    {
		StartCoroutine("NextCoroutine");
    }

    private IEnumerator NextCoroutine()
    {
		// Both modes are cleared before drawing, so the next level shows no pointer unless it is a
		// tutorial level.
		helpMode = false;
		studyMode = false;
    
		// Advance only while a next level exists. After the last one, the end dialog offers rating
		// or the menu.
		if (levelNum < l.Length - 1)
        {
            levelNum++;
            Debug.Log("Loaded: Level_" + levelNum);
            StartCoroutine("DrawLevel");
            StartCoroutine("HideMenus");

            // The level number is shown only after this dialog closes.
            DialogManager.ShowMessage(levelNum);
            while (DialogManager.isShowing)
            {
				yield return 0;
			}

            ShowLevelNumberOnScreen();
        }
        else
        {
            Debug.Log("Last level solved");
            StartCoroutine("HideMenus");
			Dialog.CreateDialog("EndMessage", "Rate", Rate, Menu);
        }

		yield return 0;
    }



    public void Restart()
    {
		helpMode = false;
		studyMode = false;
    
        Debug.Log("Reloaded: Level_" + levelNum);
		StartCoroutine("DrawLevel");
		StartCoroutine("HideMenus");

        // ShowGameOverMenu sets this only while LostBefore is unset in PlayerPrefs, and it is
        // stored here. So the how-to message follows the first recorded loss only.
        if (afterFirstGameOver)
        {
            Debug.Log("DIED");
            afterFirstGameOver = false;
            PlayerPrefs.SetInt("LostBefore", 1);
            Dialog.CreateMessage("HowToMessage", "OK");
        }
	}
    
    public void Resume()
    {
        StartCoroutine("HideMenus");
    }
    
    public void AskForHelp()
    {
        StartCoroutine("HideMenus");
		Dialog.CreateDialog("HelpMessage", "Ok", AdManager.instance.ShowRewarded);
    }
    
    public void Help()
    {
		// Redrawing resets the board and the move count, so the hint sequence starts again from
		// move zero.
		helpMode = true;
		
		StartCoroutine("DrawLevel");
	}

    public void Menu()
    {
        Application.LoadLevel("Menu");
    }

    public void MoveMade()
    {
        movesLeft--;
        // Held at zero so the game over check below still matches on further moves.
        if (movesLeft < 0)
        {
            movesLeft = 0;
        }

        UpdateScore();

        // Проверяем выигрыш
        GameObject[] switches = GameObject.FindGameObjectsWithTag("Switch");
        // With no Switch objects, the board counts as solved.
        bool allSwitchesOn = true;
        foreach (GameObject sw in switches)
        {
            if (!sw.GetComponent<Switch>().isOn)
            {
                allSwitchesOn = false;
                break;
            }
        }

        // A win on the last allowed move beats game over, because that check sits in the else
        // branch.
        if (allSwitchesOn)
        {
            StartCoroutine("PuzzleSolved");

            // Скрываем указатель на подсказку
            if (helpMode)
            {
                HideSolution();
            }
        }
        else
        {
            // Если ходы закончились, показываем окно GAME OVER
            if (movesLeft == 0)
            {
                ShowGameOverMenu();
            }

            // Если идет подсказка, указываем следующий ход
            if (helpMode)
            {
                StartCoroutine("PlaceSolutionPointer");
            }
        }
	}
    
    /// <summary>
    /// Re-enables every switch and button that PlaceSolutionPointer may have disabled, and the
    /// handle from HANDLE_APPEARS on.
    /// </summary>
    protected void HideSolution() {
        if (solutionPointer != null)
        {
            Destroy(solutionPointer);
        }

        foreach (GameObject sw in GameObject.FindGameObjectsWithTag("Switch"))
        {
            sw.GetComponent<Button>().enabled = true;
        }
        
        foreach (GameObject bt in GameObject.FindGameObjectsWithTag("Button"))
        {
            bt.GetComponent<Button>().enabled = true;
        }
        
        GameObject.Find("Handle").GetComponent<Button>().enabled = levelNum >= HANDLE_APPEARS;
    }
    
    protected void ShowLevelNumberOnScreen() {
        // levelNum is zero-based, so index 0 shows as "#1".
        GameObject.Find("LevelNumberText").GetComponent<Text>().text = "#" + (levelNum + 1);

        if (justLoaded) {
            GameObject.Find("LevelWindow").GetComponent<Animator>().SetTrigger("ShowSolid");
        } else {
            GameObject.Find("LevelWindow").GetComponent<Animator>().SetTrigger("ShowTransparent");
        }
    }

    /// <summary>
    /// Отрисовывает уровень.
    /// </summary>
    protected IEnumerator DrawLevel()
	{
		isDrawingLevel = true;

        if (justLoaded)
        {
            ShowLevelNumberOnScreen();
        }
		
		// This re-enables the handle from HANDLE_APPEARS on; the level check below does the same.
		HideSolution();

		// Удаляем объекты предыдущего уровня
		foreach (Transform child in GameObject.Find("GameBoard").transform)
		{
			// Destroy takes effect at the end of the frame. The yield lets old tiles disappear
			// before new ones are named by counting tags.
			Destroy(child.gameObject);
		}

		yield return 0;

		// Every draw, including a hint redraw, resets the moves to the bronze limit.
		movesLeft = l[levelNum].movesBronze;
		UpdateScore();
        
        GameObject.Find("Diode").GetComponent<Image>().sprite = diodeRed;

        // Проверка на появление ручки
		if (levelNum >= HANDLE_APPEARS)
		{
			GameObject.Find("Handle").GetComponent<Button>().enabled = true;
		}
		else
		{
			GameObject.Find("Handle").GetComponent<Button>().enabled = false;
		}

		int maxRows = l[levelNum].map.Length;
		// Every row is taken to be as long as the first, so the map needs at least one row.
		int maxCols = l[levelNum].map[0].Length;
		
		for (int row = 0; row < maxRows; row++)
        {
            for (int col = 0; col < maxCols; col++)
            {
                Object obj = null;

                // Спрайт стены
                if (l[levelNum].map[row][col] == 'x')
                {
                    obj = Resources.Load("Wall", typeof(GameObject));
                }

                // Спрайт кнопки в положении "включено"
                else if (l[levelNum].map[row][col] == '1')
                {
                    obj = Resources.Load("Switch ON", typeof(GameObject));
                }

                // Спрайт кнопки в положении "выключено"
                else if (l[levelNum].map[row][col] == '0')
                {
                    obj = Resources.Load("Switch OFF", typeof(GameObject));
                }

                // Спрайт гаечного ключа
                else if (l[levelNum].map[row][col] == 'b' || l[levelNum].map[row][col] == 'B')
                {
                    obj = Resources.Load("GameButton", typeof(GameObject));
                }

				GameObject inst = Instantiate(obj) as GameObject;
				
				// Присваиваем текстовое имя, формата "тэг номер_среди_таких_же"
				if (inst.tag != null)
				{
					// The name becomes "tag N", where N counts the same-tagged objects including
					// this one, so the first switch is "Switch 1". PlaceSolutionPointer rebuilds N
					// by scanning the map row by row, column by column, so this loop must keep
					// that order.
					inst.name = inst.tag + " " + (GameObject.FindGameObjectsWithTag(inst.tag)).Length;
				}
					

				inst.layer = LayerMask.NameToLayer("Interactive");
				inst.transform.SetParent(GameObject.Find("GameBoard").transform, false);
				
				// Перемещаем в указанную строку и столбец
				Vector2 GBCoordinates = CalculateGameBoardCoordinates(row, col, maxRows, maxCols);
				
				// Both anchors shift by the same offset, which moves the tile relative to the
				// prefab's own anchors without resizing it.
				inst.GetComponent<RectTransform>().anchorMax += GBCoordinates;
				inst.GetComponent<RectTransform>().anchorMin += GBCoordinates;
            }
        }

		// Если первые несколько уровней, показываем решение
		if (levelNum == 0 || levelNum == HANDLE_APPEARS || levelNum == BUTTONS_APPEAR)
		{
			helpMode = true;
			studyMode = true;
		}
		
		// Если mode = Help, выставляем подсказку хода
		if (helpMode)
		{
			// helpCounter must be set before the pointer coroutine reads it.
			InitHelpCounter();
			StartCoroutine("PlaceSolutionPointer");
		}

		justLoaded = false;
		isDrawingLevel = false;
		yield return 0;
	}

    /// <summary>
    /// В зависимости от режима игры (обучение или игра с советом) устанавливает счётчик подсказок.
    /// </summary>
    private void InitHelpCounter()
	{
		// Устанавливаем значение счетчика подсказок. Для того, чтобы оно охватывало
		// все решения, ищем максимальное значение в массиве решений,
		// начиная с номера хода ручки.
		int maxIndexInSolution = l[levelNum].handleTurn;
        // Each solution character is one step, so only single-digit steps count. Example:
        // handleTurn 2 with digits up to 6 gives hints for moves 0–6 in study mode and 0–4 in help
        // mode.
        for (int i = 0; i < l[levelNum].solution.Length; i++) {
			
			for (int j = 0; j < l[levelNum].solution[i].Length; j++)
            {
				if (char.IsDigit(l[levelNum].solution[i][j]))
				{
					if ((int)(char.GetNumericValue(l[levelNum].solution[i][j])) > maxIndexInSolution)
					{
						maxIndexInSolution = (int)(char.GetNumericValue(l[levelNum].solution[i][j]));
					}
				}
			}
		}
		
		if (studyMode)
		{
			helpCounter = maxIndexInSolution;
		}
		else
		{
            // Help mode stops two steps earlier than study mode, leaving the last moves to the
            // player, and never goes below 1.
            helpCounter = Mathf.Clamp(maxIndexInSolution - 2, 1, 999);
		}
    }
	
	/// <summary>
	/// Переводит координаты доски из матрицы в систему координат Unity.
    ///
    /// Формулы:
    /// x_unity = (x_model - (col_max - 1) / 2) * 0.25
    /// y_unity = ((rows_max - 1) / 2 - y_model) * 0.25
    ///
    /// row = 0, col = 0 corresponds to:
    /// row_position_max = rows_max - 1, col_position_min = 0 in Unity.
	/// </summary>
	/// <returns> Вектор координат объекта в системе Unity. </returns>
	/// <param name='row'> Индекс строки элемента в матрице. </param>
	/// <param name='col'> Индекс столбца элемента в матрице. </param>
	/// <param name='maxRows'> Максимальный индекс строки. </param>
	/// <param name='maxCols'> Максимальный индекс столбца. </param>
	private Vector2 CalculateGameBoardCoordinates(int row, int col, int maxRows, int maxCols)
	{
        // Callers pass row and column counts. Example: with 5 columns and DELTA_X 0.25, columns 0,
        // 2 and 4 map to -0.5, 0 and 0.5. Row 0 is the top row.
        float x_uloc = (col - (maxCols - 1) / 2.0f) * DELTA_X;
        float y_uloc = ((maxRows - 1) / 2.0f - row) * DELTA_Y;
		return new Vector2(x_uloc, y_uloc);
	}
	
	/// <summary>
    /// Отображает указатель на следующий ход.
	/// </summary>
    public IEnumerator PlaceSolutionPointer()
	{
		// The pointer shows only while movesMade ≤ helpCounter. After that, hints are hidden and
		// all controls are re-enabled.
		if (movesMade <= helpCounter)
		{
			// Фиктивное значение координаты указателя
			Vector2 GBCoordinates = new Vector2(0, 0);
			
			Button handle = GameObject.Find("Handle").GetComponent<Button>();
			
			// Будем двигать ручку, если следующий ход - ручка
			if (l[levelNum].handleTurn == movesMade)
			{
				// The handle step uses a fixed offset rather than a map cell, and it disables
				// every switch so only the handle responds.
				GBCoordinates = new Vector2(-0.5f, 0);
				
				handle.enabled = true;
				
				GameObject[] switches = GameObject.FindGameObjectsWithTag("Switch");
				
				foreach (GameObject sw in switches)
				{
					sw.GetComponent<Button>().enabled = false;
				}
			}
			
			// Будем двигать остальные объекты
			else
			{
				// Ищем подходящий элемент в ключе
				// Отдельный случай - если он не найден, указатель не будет отображаться

				int col = -1;
				int row = 0;

                // Цикл по строкам
                while (row < l[levelNum].solution.Length)
				{
					// Если строка содержит решение, останавливаемся
					if (l[levelNum].solution[row].Contains(movesMade.ToString()))
					{
						// Solution rows mirror the map. The first cell, row by row, holding the
						// current move number is the tile to press.
						col = l[levelNum].solution[row].IndexOf(movesMade.ToString());
						break;
					}
					
					row++;
				}

				// Такой элемент решения был найден
				if (col >= 0)
				{
					int maxRows = l[levelNum].map.Length;
					int maxCols = l[levelNum].map[0].Length;
					
					GBCoordinates = CalculateGameBoardCoordinates(row, col, maxRows, maxCols);
					
					string objTag = string.Empty;
					
					// Задаем искомый тэг объекта подсказки
					switch (l[levelNum].map[row][col])
					{
						case 'B':
						case 'b':
							objTag = "Button";
							break;
						case '0':
						case '1':
							objTag = "Switch";
							break;
						default:
							break;
					}
					
					// This repeats DrawLevel's naming. It counts tiles of the same type (digits as
					// switches, b/B as buttons) in map order up to and including this cell to get
					// the N in "Switch N" or "Button N".
					int objNum = 0;
					
					// Вычисляем, какой это объект по тэгу
					for (int previousRow = 0; previousRow < row; previousRow++)
					{
						for (int previousCol = 0; previousCol < l[levelNum].map[previousRow].Length; previousCol++)
						{
							if ( (objTag.Equals("Switch") &&
							      char.IsDigit(l[levelNum].map[previousRow][previousCol]))
							    ||
							      (objTag.Equals("Button") &&
							      (l[levelNum].map[previousRow][previousCol] == 'b' ||
							       l[levelNum].map[previousRow][previousCol] == 'B')) )
							{
								objNum++;
							}
						}
					}
					
					for (int previousCol = 0; previousCol <= col; previousCol++)
					{
						if ( (objTag.Equals("Switch") &&
						      char.IsDigit(l[levelNum].map[row][previousCol]))
						    ||
						    (objTag.Equals("Button") &&
						     (l[levelNum].map[row][previousCol] == 'b' ||
						      l[levelNum].map[row][previousCol] == 'B')) )
						{
							objNum++;
						}
					}
					
					// Everything on the board and the handle is disabled, so only the hinted tile
					// responds.
					handle.enabled = false;
					
					Button[] buttons = GameObject.Find("GameBoard").GetComponentsInChildren<Button>();
					foreach (Button b in buttons)
					{
						b.enabled = false;
					}
					
					GameObject.Find(objTag + " " + objNum).GetComponent<Button>().enabled = true;
				}
			}
			
			if (solutionPointer != null)
			{
				Destroy(solutionPointer);
			}
			
			// Only one pointer exists at a time. As last sibling it draws above the tiles.
			solutionPointer = Instantiate(Resources.Load("Pointer")) as GameObject;
			solutionPointer.transform.SetParent(GameObject.Find("GameBoard").transform, false);
			solutionPointer.transform.SetAsLastSibling();
			
			solutionPointer.GetComponent<RectTransform>().anchorMax += GBCoordinates;
			solutionPointer.GetComponent<RectTransform>().anchorMin += GBCoordinates;
		}
		else
		{
			HideSolution();
		}

		yield return 0;
	}
    
    /// <summary>
    /// Обновляет количество сделанных ходов на экране.
    /// </summary>
    protected void UpdateScore()
    {
        // Если оставшихся ходов хватает на золото, вывод будет желтым,
        // иначе, если хватает на серебро, вывод будет серым,
        // иначе вывод будет бронзовым
        if (movesLeft >= l[levelNum].movesBronze - l[levelNum].movesGold)
        {
            // Thresholds count the moves left. Example: bronze 10, silver 8, gold 6 gives yellow
            // at 4 or more, grey at 2–3, bronze below that. These thresholds must match
            // ShowEndMenu's rating.
            score.color = new Color32(255, 255, 0, 255);
        }
        else if (movesLeft >= l[levelNum].movesBronze - l[levelNum].movesSilver)
        {
            score.color = new Color32(220, 220, 220, 255);
        }
        else
        {
            score.color = new Color32(140, 100, 30, 255);
        }
        score.text = string.Empty + movesLeft;
    }

    /// <summary>
    /// Запускает скрипт и анимации при успешном решении головоломки.
    /// </summary>
    protected IEnumerator PuzzleSolved()
    {
		// Показываем блокирующий объект на некоторое врем
        GameObject.Find("Blocker").GetComponent<CanvasGroup>().blocksRaycasts = true;
        
        // The blocker absorbs input for these 1.5 seconds, so no moves register between solving
        // and the end menu.
        yield return new WaitForSeconds(1.0f);
        AudioManager.instance.PlaySound("Lock");
        
        GameObject.Find("Diode").GetComponent<Image>().sprite = diodeGreen;

        yield return new WaitForSeconds(0.5f);
        
        // Запускаем метод отображения таблички успеха
        StartCoroutine("ShowEndMenu");
        
        // Прекращаем блокировать
        GameObject.Find("Blocker").GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    protected IEnumerator ShowEndMenu()
    {
		// Запускаем анимацию показа курочки
		Animator _ChickenBoard = GameObject.Find("ChickenBoard").GetComponent<Animator>();
        // Resetting to 0 and waiting for the Chicken0 clip makes the rating animation start from
        // its empty state.
        _ChickenBoard.SetInteger("Chicken", 0);

        while (!_ChickenBoard.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("Chicken0"))
        {
			yield return 0;
		}
		
		GameObject.Find("EndMenu").GetComponent<CanvasGroup>().alpha = 1.0f;
		GameObject.Find("EndMenu").GetComponent<CanvasGroup>().blocksRaycasts = true;

		yield return new WaitForSeconds(0.5f);
		
		int chicken = 0;

		// Same thresholds as UpdateScore: 3 for gold, 2 for silver, 1 for bronze.
		if (movesLeft >= l[levelNum].movesBronze - l[levelNum].movesGold)
		{
			chicken = 3;
		}
		else if (movesLeft >= l[levelNum].movesBronze - l[levelNum].movesSilver)
		{
			chicken = 2;
		}
		else
		{
			chicken = 1;
		}

        _ChickenBoard.SetInteger("Chicken", chicken);
        
        // Сохраняем результат прохождения уровня
        if (PlayerPrefs.GetInt("LevelResult_" + levelNum) < chicken)
        {
            // Only the best rating is kept. A missing key reads as 0, so any first result is
            // saved.
            PlayerPrefs.SetInt("LevelResult_" + levelNum, chicken);
        }

        // Открываем следующий уровень для доступа в лвлсете
        if (!PlayerPrefs.HasKey("LevelResult_" + (levelNum + 1)))
        {
			// A key's presence marks a level as unlocked, and 0 means unlocked but unrated.
			// LevelsCompleted is written only when a level first unlocks.
			PlayerPrefs.SetInt("LevelResult_" + (levelNum + 1), 0);
			PlayerPrefs.SetInt("LevelsCompleted", levelNum + 1);
        }

        // The buttons appear only after the small plate clip has played to its end.
        while (!_ChickenBoard.GetCurrentAnimatorClipInfo(0)[0].clip.name.Equals("ChickenPlateSmall"))
        {
			yield return 0;
		}
		
		while (_ChickenBoard.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
        {
			yield return 0;
		}
		
		Button[] buttons = GameObject.Find("EndMenu").GetComponentsInChildren<Button>();
		foreach (Button b in buttons)
		{
			b.GetComponent<Animator>().SetBool("isShowing", true);
		}

        // Отправляем в аналитику результат
        Analytics.CustomEvent("Solved", new Dictionary<string, object>
        {
			{ "Puzzle", "Puzzle_" + levelNum },
			{ "Points", chicken },
			{ "Help", helpMode }
		});
        // Both events report helpMode, which DrawLevel forces on for tutorial levels.
        Analytics.CustomEvent("PuzzleResult_" + levelNum, new Dictionary<string, object>
        {
			{ "Points", chicken },
			{ "Help", helpMode }
		});
    }
    
    protected void ShowGameOverMenu()
    {
        // LostBefore is written only in Restart, so this flag stays set until the player restarts.
        if (PlayerPrefs.GetInt("LostBefore", 0) == 0)
        {
            afterFirstGameOver = true;
        }
        
		GameObject.Find("GameOverMenu").GetComponent<CanvasGroup>().alpha = 1.0f;
		GameObject.Find("GameOverMenu").GetComponent<CanvasGroup>().blocksRaycasts = true;
		
		Debug.Log("GameOver");

		Button[] buttons = GameObject.Find("GameOverMenu").GetComponentsInChildren<Button>();
		foreach (Button b in buttons)
		{
			b.GetComponent<Animator>().SetBool("isShowing", true);
		}

        // Отправляем в аналитику инфо о том, что при решении головоломки был Game Over
        Analytics.CustomEvent("GameOver", new Dictionary<string, object>
        {
			{ "Puzzle", "Puzzle_" + levelNum }
		});
    }

    /// <summary>
    /// Help is offered only outside help mode and before the last level, and the Menu button's
    /// anchors move to suit each layout.
    /// </summary>
    public void ShowPauseMenu()
    {
        // Если идет обучение, то показываем только 3 кнопки
        if (!helpMode && levelNum < l.Length - 1) {

            RectTransform menuTransform = new RectTransform();
            foreach (Transform tr in GameObject.Find("PauseMenu").transform)
            {
                if (tr.name.Equals("Menu"))
                {
                    menuTransform = tr.GetComponentInChildren<RectTransform>();
                }
                if (tr.name.Equals("Help"))
                {
                    tr.gameObject.GetComponent<CanvasGroup>().alpha = 1.0f;
                    tr.gameObject.GetComponent<CanvasGroup>().interactable = true;
                }
            }

            menuTransform.anchorMin = new Vector2(0.5f, 0.226f);
            menuTransform.anchorMax = new Vector2(0.5f, 0.326f);
        } else {

            RectTransform menuTransform = new RectTransform();
            foreach (Transform tr in GameObject.Find("PauseMenu").transform)
            {
                if (tr.name.Equals("Menu"))
                {
                    menuTransform = tr.GetComponentInChildren<RectTransform>();
                }
                if (tr.name.Equals("Help"))
                {
                    tr.gameObject.GetComponent<CanvasGroup>().alpha = 0.0f;
                    tr.gameObject.GetComponent<CanvasGroup>().interactable = false;
                }
            }

            menuTransform.anchorMin = new Vector2(0.5f, 0.338f);
            menuTransform.anchorMax = new Vector2(0.5f, 0.438f);
        }

        GameObject.Find("PauseMenu").GetComponent<CanvasGroup>().alpha = 1.0f;
        GameObject.Find("PauseMenu").GetComponent<CanvasGroup>().blocksRaycasts = true;

        Debug.Log("Pause");

        Button[] buttons = GameObject.Find("PauseMenu").GetComponentsInChildren<Button>();
        foreach (Button b in buttons)
        {
            b.GetComponent<Animator>().SetBool("isShowing", true);
        }
    }

    public IEnumerator HideMenus()
    {
        // HideMenus is started alongside DrawLevel and waits until the board is drawn.
        while (isDrawingLevel) {
            yield return 0;
        }
        
        string[] menus = new string[] {"EndMenu", "GameOverMenu", "PauseMenu"};
        
        foreach (string menu in menus) {
            GameObject.Find(menu).GetComponent<CanvasGroup>().alpha = 0.0f;
            GameObject.Find(menu).GetComponent<CanvasGroup>().blocksRaycasts = false;
    
            Button[] buttons = GameObject.Find(menu).GetComponentsInChildren<Button>();
            foreach (Button b in buttons)
            {
                b.GetComponent<Animator>().SetBool("isShowing", false);
            }
        }
    }
}
