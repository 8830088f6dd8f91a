/*
 * Draws one frame of a SubForm, with the layout chosen by type_. The layouts are message dialogs
 * with selectable buttons, the main status screen, menu lists, a conversation window, an event
 * scene, settings, a paged manual, a paged text window, an ending score tally and a build
 * catalogue; any other type goes to DrawOtherScreens. Each branch paints through the Graphics
 * object and registers its hit areas with surface.GameView.AddTouch in the same pass, so touch
 * areas are rebuilt every frame. Several branches also advance counters such as frame_ and
 * eventAnim_, so drawing drives their animations. Game state is read from apdat_ (save data,
 * resources, map), and form state from fields like select_, page_ and scrollValue_.
 */
namespace form {
  public partial class SubForm : MyFormBase {
    private void DrawScreen(bririlin.unity.ui.Graphics g) {
      // isinvest is read from save slot 10 before any early return. It later switches render modes
      // around some fills on the status and build screens, and it stays false when there is no
      // save.
      bool isinvest = false;
      if (apdat_.save_ != null) {
        isinvest = !(apdat_.save_.ints[10] == 0);
      }
      // Any positive wait_, or untilActiveHide_, skips the whole frame, including touch
      // registration.
      if (untilActiveHide_ || 0 < wait_) {
        return;
      }
      // A form that is neither a menu nor the top form keeps drawing only when the top form has id
      // 4 and is a menu or has the same type_. Menu forms other than type 2 draw only while
      // Active().
      if (!IsMenu() && !apdat_.IsTopForm(this))
      {
        bririlin.unity.form.FormBase top = formMan_.GetTopForm();
        if (top.GetId() != 4)
        {
          return;
        }
        // The top form is cast to SubForm only after its id has been checked to be 4.
        SubForm subForm = (SubForm)top;
        if (!subForm.IsMenu() && subForm.type_ != type_)
        {
          return;
        }
      }
      if (IsMenu() && type_ != 2 && !Active()) {
        return;
      }
      // The font in use on entry measures the button labels below.
      bririlin.unity.ui.Font firstFont = g.GetFont(null);
      // Types 1, 8 and 12 share the message dialog, but type 8 shows its buttons only once
      // saveState_ reaches 2.
      if (type_ == 1 || type_ == 8
        || type_ == 12) {
        apdat_.DrawWindow(g, 210, 110, 0, LT("メッセージ"));
        apdat_.DrawBox(g, 26, 90, 213, 148);
        bririlin.unity.ui.TextLayout.Draw(g, text_, 26, 105, 187, 32,
          bririlin.unity.ui.Graphics.GetColorOfRGB(
            25, 26, 33),
          0x6, 34);
        if (type_ != 8 || saveState_ == 2) {
          // The widest label plus 2 px sets one common width, so every highlight and hit box has
          // the same size.
          int sbtnWidth = 0;
          for (int ii = 0; ii < selectButtons_.Length; ii++) {
            int w = firstFont.StringWidth(selectButtons_[ii]);
            if (sbtnWidth < w) {
              sbtnWidth = w;
            }
          }
          sbtnWidth += 2;
          int sbtnInterval = 58;
          for (int ii = 0; ii < selectButtons_.Length; ii++) {
            // Buttons are centred on x=120 at 58 px spacing. Two buttons land at 91 and 149, and
            // three land at 62, 120 and 178.
            int x = 120 - (selectButtons_.Length - 1) * sbtnInterval / 2 + ii * sbtnInterval;
            if (ii == select_) {
              g.SetColor(main.AppData.COLOR_SELECT);
              g.FillRect(x - sbtnWidth / 2 - 5, 154, sbtnWidth + 10, 14);
            }
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(
              25, 26, 33));
            g.DrawString(selectButtons_[ii], x, 155, 2);
            // A single button registers a touch of kind 2 with no rectangle. With several buttons,
            // each gets its own box, and the box's value is ii combined with 131072.
            if (1 == selectButtons_.Length) {
              surface.GameView.AddTouch(2);
            } else {
              surface.GameView.AddTouch
              (g, 2, x - sbtnWidth / 2 - 5, 154, sbtnWidth + 10, 14, 131072 | ii);
            }
          }
        }
      } else if (type_ == 2) {
        // The status overlay and the bottom window are drawn only while this form is the top form;
        // DrawMenu below runs either way.
        if (formMan_.GetTopForm() == this) {
          // The origin is saved and reset to 0,0 so the overlay works in screen coordinates, and
          // it is restored after the requests list.
          int saveOriginX = g.GetOriginX();
          int saveOriginY = g.GetOriginY();
          g.SetOrigin(0, 0);
          // Counts investments in state 2, skipping null slots; the investment panel appears only
          // when at least one exists.
          int investNum = 0;
          for (int ii = 0; ii < apdat_.investData_.Length; ii++) {
            if (apdat_.investData_[ii] == null) {
              continue;
            }
            if (apdat_.investData_[ii].state_ == 2)
            {
              investNum++;
            }
          }
          if (investNum > 0) {
            main.AppData.FillRect2(g, 55, 22, 160, 22,
             bririlin.unity.ui.Graphics.GetColorOfRGB(119, 123, 8), bririlin.unity.ui.Graphics.GetColorOfRGB(196, 202, 16));
            // The clip limits the panel contents to a 156 px strip starting at x=74.
            g.SetClip(74, 0, 156, 240);
            apdat_.resCom_.seb[10].DrawFrame(
              g, 176, 52, apdat_.resCom_.img, 0, -1);
            g.SetColor(main.AppData.COLOR_BLACK);
            g.DrawString(LF("10,,+1"), LT("投資"), 75, 55);
            int yy = 124;
            // Each investment in state 2 gets one gauge of restWeek_ against week_, stepping the
            // position by 40 px per gauge.
            for (int ii = 0; ii < apdat_.investData_.Length; ii++) {
              if (apdat_.investData_[ii] == null) {
                continue;
              }
              if (apdat_.investData_[ii].state_ != 2)
              {
                continue;
              }
              int restWeek = apdat_.investData_[ii].restWeek_;
              int week = apdat_.investData_[ii].week_;
              apdat_.DrawGauge01(g, yy, 37, restWeek, week, 1);
              yy += 40;
            }
            g.ClearClip();
          }
          // At most four request rows are shown. With 6 requests, rows 0 to 2 are drawn and the
          // fourth slot shows the remainder template filled with 6-3=3. With exactly 4 requests,
          // all four rows are drawn, because 4-3 is not greater than 1.
          if (apdat_.enterRequests_.Size() > 0) {
            java.util.Vector v = apdat_.enterRequests_;
            int size = 4;
            int s = v.Size();
            int allNum = s;
            if (s > size) {
              s = size;
            }
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(136, 177, 193));
            // The backdrop height follows the capped row count at 22 px per row plus 2, so four
            // rows give 90 px.
            g.FillRect(71, 72, 161, 22 * s + 2);
            int yy = 35;
            for (int ii = 0; ii < v.Size() && ii < allNum; ii++) {
              apdat_.resCom_.seb[53].DrawFrame(
                g, 72, yy, apdat_.resCom_.img, 0, -1);
              if (ii == size - 1 && v.Size() >= size && (v.Size() - (size - 1)) > 1) {
                // 他<0>社
                string str = bririlin.unity.util.StringUtil.Replace(
                  LT("他<0>社"), java.lang.JString.ValueOf(v.Size() - (size - 1)));
                g.DrawString(str, 208, yy + 5, 4);
                break;
              }
              // Each request names a company whose chara_ picks the bust-up portrait. The gauge
              // and number both show GetTotalProgress against POINT_DIV_QUANTITY.
              data.RequestData rdata = (data.RequestData)v.ElementAt(ii);
              data.CompanyData cdata
              = apdat_.companyData_[rdata.company_];
              main.AppData.FillRect2(g, 79, yy + 2, 18, 18, bririlin.unity.ui.Graphics.GetColorOfRGB(190, 183, 1)
                , bririlin.unity.ui.Graphics.GetColorOfRGB(255, 252, 182));
              apdat_.characters_[cdata.chara_].DrawBustup(g, 88, yy + 20);
              g.SetColor(main.AppData.COLOR_BLACK);
              g.DrawString(LF("9,,+2"), cdata.name_, 100, yy + 5);
              int totalProgress = rdata.GetTotalProgress();
              int gx = 194;
              int tx = gx + 18;
              apdat_.DrawGauge01(g, gx, yy + 6, totalProgress, POINT_DIV_QUANTITY, 0);
              apdat_.DrawNumImage(g, 8, totalProgress, tx, yy + 7, 0, 1);
              yy += 22;
            }
          }
          g.SetOrigin(saveOriginX, saveOriginY);

          g.SetOrigin(0, 0);
          // The game width is first raised to at least 240 plus both side soft widths. The window
          // then spans that width minus both sides, less 2 more px when sides exist, so width 320
          // with sides of 20 gives 278.
          int gameWidth = main.AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2);
          int sideSoftWidthLt = view_.GetSideSoftWidth();
          int wWidth = gameWidth - sideSoftWidthLt * 2 - (sideSoftWidthLt > 0 ? 2 : 0);
          int wLeft = sideSoftWidthLt;
          int wRight = gameWidth - sideSoftWidthLt;

          int wWidthLt = wWidth;
          int wHeight = 40;
          // The 40 px window sits flush with the bottom of the game height.
          int wTop = view_.GetGameHeight() - wHeight;

          // zoom compares the usable width with the 240 px layout width. Below 1 in pad mode 2,
          // the window is scaled. For a usable width of 200, zoom is about 0.83, and wTop moves
          // down by (int)(40*0.17)+1 = 7 so the scaled window still meets the bottom edge.
          float zoom = (view_.GetGameWidth() - view_.GetSideSoftWidth()*2) / (float)240;
          bool doing = pad_.GetMode() == 2 && zoom < 1.0f;
          if (doing) {
            wTop += (int)(wHeight * (1.0f - zoom)) + 1;
            // ズームの補正
            g.PushMatrix(bririlin.unity.ui.Matrix.Scale(zoom, zoom, 0, 0));
            // BeginLocalCoordination rewrites wLeft and wTop for the pushed scale, which is why
            // both are passed by ref.
            g.BeginLocalCoordination(ref wLeft, ref wTop);
          }
          // The finally block ends the local coordination and pops the matrix pushed above. This
          // keeps the Graphics stack balanced even if drawing in between throws.
          try {
            // A crop banner appears above the window when slot 41 is positive and slot 40 is 0 or
            // 1. Slot 42 indexes cropData_, and slot 40 picks the blue or the red template.
            if (apdat_.save_.ints[41] > 0) {
              if ((apdat_.save_.ints[40] == 0 ||
                apdat_.save_.ints[40] == 1))
              {
                int height = 20;
                int px = wLeft + wWidth - 142;
                // Outside Japanese, the banner extends 25 px further left and the crop icon shifts
                // 20 px left.
                main.AppData.FillRect3(g, px - (MyFormBase.Jp() ? 0 : 25),
                  wTop - height, 142 + (MyFormBase.Jp() ? 0 : 25), height,
                  bririlin.unity.ui.Graphics.GetColorOfRGB(235, 113, 35),
                  bririlin.unity.ui.Graphics.GetColorOfRGB(255, 178, 134),
                  bririlin.unity.ui.Graphics.GetColorOfRGB(255, 226, 206));
                int cropId = apdat_.save_.ints[42];
                data.CropData cropData = apdat_.cropData_[cropId];
                apdat_.DrawCropIcon(g, px + 3 - (MyFormBase.Jp() ? 0 : 20), wTop - height + 1, cropData);
                string format;
                // ブームｰ｢作物｣到来
                if (apdat_.save_.ints[40] == 0) {
                  g.SetColor(main.AppData.COLOR_BLUE);
                  format = LT("<0>ﾌﾞｰﾑ到来");
                  // 価格ﾀﾞｳﾝｰ｢作物｣
                } else {
                  g.SetColor(main.AppData.COLOR_RED);
                  format = LT("<0>価格ﾀﾞｳﾝ");
                }
                g.DrawString(LF("10,-30,"),
                  bririlin.unity.util.StringUtil.Replace(format, cropData.name_),
                  px + 3 + 16 + 2, wTop - height + 5);
              }
            }
            // ウィンドウ
            apdat_.resCom_.seb[13].DrawFrame(
              g, wLeft, wTop, apdat_.resCom_.img, 0, -1);
            // While an investment is active, the gradation and border are drawn in render mode 1,
            // and mode 0 is restored right after.
            if (isinvest) {
              g.SetRenderMode(1, 205, 22);
            }
            // 土地グラデ
            main.AppData.DrawGradation(g, wLeft, wTop, wWidthLt, wHeight, 18,
              100, 218, 25, 78, 181);
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(126, 184, 207));
            g.DrawRect(wLeft + 1, wTop + 1, wWidthLt - 3, wHeight - 3);
            if (isinvest) {
              g.SetRenderMode(0, 255, 0);
            }
            g.SetColor(main.AppData.COLOR_WHITE);

            int useSpace = apdat_.GetZentaiSpace();
            // When not zoomed, the origin shifts by half the extra width so the 240 px layout is
            // centred; a game width of 320 gives 40.
            if (!doing) {
              g.SetOrigin((view_.GetGameWidth() - 240) / 2, 0);
            }
            // The first row of figures sits 6 px into the window, and the second row starts 18 px
            // lower.
            wTop += 6;
            apdat_.resCom_.seb[93].DrawFrame(
              g, 6, wTop - 2, apdat_.resCom_.img, 7, -1);
            apdat_.DrawNumImage(g, 4, string.Empty,
              useSpace, string.Empty, 54, wTop + 1, 0, 4);
            g.DrawString(LF("10,,+1"), LT("ﾍｸﾀｰﾙ"), 36 + (MyFormBase.Jp() ? 0 : 2), wTop);

            apdat_.resCom_.seb[94].DrawFrame(
              g, 103, wTop - 1, apdat_.resCom_.img, 2, -1);
            apdat_.DrawNumImage(g, 4, string.Empty,
              apdat_.GetPopular(), string.Empty, 103 + 45 - (MyFormBase.Jp() ? 0 : 5), wTop + 1, 0, 2);
            apdat_.resCom_.seb[94].DrawFrame(
              g, 175, wTop - 1, apdat_.resCom_.img, 1, -1);
            apdat_.DrawNumImage(g, 4, string.Empty,
              apdat_.GetAppeal(), string.Empty, 175 + 43, wTop + 1, 0, 2);

            wTop += 18;
            apdat_.resCom_.DrawSeb(g, 6, wTop - 5, 138, 2);

            apdat_.DrawNumImage(g, 21, string.Empty,
              apdat_.GetResidentNum(), main.AppData.NUM_NIN, 24 + (MyFormBase.Jp() ? 0 : 5), wTop + 1, 0, 4);
            apdat_.DrawParamIconCrop(g, 23, wTop - 2, 3);
            apdat_.DrawNumImage(g, 21, string.Empty,
              apdat_.GetInsectNum(), main.AppData.NUM_HIKI, 95 + (MyFormBase.Jp() ? 0 : 5), wTop + 1, 0, 4);

            // 平均水分計算
            int waterTotal = 0;
            // Average moisture counts only blocks whose crop passes Check(2) and whose map chip
            // has hidden_ of -1. Each water value is capped at POINT_DIV_QUANTITY before summing,
            // so blocks at 30 and 50 average to 40.
            int landNum = 0;
            for (int ii = 0; ii < apdat_.map_.blocks_.Size(); ii++) {
              game.Block block = (game.Block)apdat_.map_.blocks_.ElementAt(ii);
              if (!block.crop_.Check(2)) {
                continue;
              }
              if (block.mapchip_.hidden_ != -1) {
                continue;
              }
              landNum++;
              int water = block.GetWater();
              if (water > POINT_DIV_QUANTITY) {
                water = POINT_DIV_QUANTITY;
              }
              waterTotal += water;
            }
            apdat_.resCom_.seb[93].DrawFrame(
              g, 103, wTop - 2, apdat_.resCom_.img, 6, -1);
            apdat_.DrawNumImage(g, 21, string.Empty,
              landNum, main.AppData.NUM_KO, 149 + (MyFormBase.Jp() ? 0 : 8), wTop + 1, 0, 4);
            int averageWater = 0;
            // With no counted block, averageWater stays 0 and no division happens.
            if (landNum > 0) {
              averageWater = waterTotal / landNum;
            }
            apdat_.DrawParamIconCrop(g, 158, wTop - 2, 7);
            apdat_.resCom_.seb[41].DrawFrame(
              g, 175, wTop - 2, apdat_.resCom_.img, 6, -1);
            apdat_.DrawNumImage(g, 21, string.Empty,
              averageWater, main.AppData.NUM_PERCENT, 234, wTop + 1, 0, 4);
            // Restores the origin saved at the start of the overlay, before the finally block
            // unwinds the zoom.
            g.SetOrigin(saveOriginX, saveOriginY);
          } finally {
            if (doing) {
              g.EndLocalCoordination();
              g.PopMatrix();
            }
          }
        }
        // When slot 10 is nonzero and another form is on top, the menu is drawn in render mode 0
        // with 128, and the value goes back to 255 afterwards.
        if (apdat_.save_.ints[10] != 0 && formMan_.GetTopForm() != this) {
          g.SetRenderMode(0, 128, 0);
        }
        DrawMenu(g, 0);
        if (apdat_.save_.ints[10] != 0 && formMan_.GetTopForm() != this) {
          g.SetRenderMode(0, 255, 0);
        }
      } else if (type_ == TYPE_ITEM_MENU) {
        // Menu types draw DrawMenu with 1 and add a touch of kind 4 with value 22. TYPE_ITEM_MENU
        // and types 14, 3, 4 and 13 all repeat the same pair.
        DrawMenu(g, 1);
        surface.GameView.AddTouch(4, 22, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 14) {
        DrawMenu(g,1);
        surface.GameView.AddTouch(4, 22, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 3) {
        DrawMenu(g, 1);
        surface.GameView.AddTouch(4, 22, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 4) {
        DrawMenu(g, 1);
        surface.GameView.AddTouch(4, 22, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 13) {
        DrawMenu(g, 1);
        surface.GameView.AddTouch(4, 22, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 0) {
        // For the conversation window, the character comes from humanCharaIndex_ and is used only
        // when human_ is null.
        data.Character tc = apdat_.characters_[humanCharaIndex_];
        apdat_.DrawWindow(g, 204,
          132, 0, LT("会話ウィンドウ"));

        apdat_.DrawBox(g, 23,
              81,
              217, 158);

        apdat_.resCom_.seb[7].Draw(g,
          170, 156,
          apdat_.resCom_.img, -1);
        textLay_.Draw(g,
          34, 90);
        // The continue marker appears once the text layout reports its end.
        if (textLay_.IsEnd()) {
          apdat_.resCom_.seb[8].Draw(g,
            201, 151,
            apdat_.resCom_.img, -1);
        }

        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(21, 57, 25));
        if (human_ != null) {
          int pose = 2;
          // A human_ whose type_ is 5 is drawn with pose 162 instead of 2.
          if (human_.type_ == 5) {
            pose = 162;
          }
          g.DrawString(human_.GetName(), 104, 166, 2);
          apdat_.DrawCharacter(g, 193, 179, pose, 0, human_.GetCharacter().height_,
            human_.body_, human_.face_);
        } else {
          // A null character falls back to entry 0. talk_ picks the portrait: -2 loops sprite 96
          // by loopCounter_, -1 uses the character's own Draw, and any other value goes to
          // DrawCommonCharacter.
          if (tc == null) {
            tc = apdat_.characters_[0];
          }
          g.DrawString(LF("11,,"), tc.GetName(), 104, 166, 2);
          if (tc.talk_ == -2) {
            apdat_.resCom_.seb[96].DrawFrame(
              g, 193, 179, apdat_.resCom_.img, loopCounter_ % apdat_.resCom_.seb[96].GetMaxFrame(), -1);
          } else if (tc.talk_ != -1) {
            apdat_.DrawCommonCharacter(g, 193, 179, 22, tc.talk_);
          } else {
            tc.Draw(g, 193, 179, 22, 0);
          }
        }
        surface.GameView.AddTouch(2);
      } else if (type_ == 5) {
        // The event scene draws only as the top form, and eventIds_ maps the current page_ to an
        // event resource.
        if (!apdat_.IsTopForm(this)) {
          return;
        }
        apdat_.DrawWindow(g, 200, 170, 0, LT("イベント"));
        apdat_.DrawBox(g, 25, 33, 215, 199);
        int eventId = eventIds_[page_];
        int y = 37;
        resEvents_[eventId].seb[0].DrawFrame(
            g, 30, y + 2, resEvents_[eventId].img, 0, -1);
        g.SetColor(main.AppData.COLOR_EVENT_RECT);
        g.DrawRect(29, y + 1, 181, 81);
        // frame_ grows on every draw and sets the text clip height to frame_*3, capped at 31.
        // After 5 frames 15 px of text show, and from frame 11 the clip stops growing.
        frame_++;
        int nn = frame_ * 3;
        if (nn >= 31) {
          nn = 31;
        }
        g.SetClip(29, y + 90, 182, nn);
        bririlin.unity.ui.TextLayout.Draw(g, eventTexts_[page_], 29, y + 90, 182, 44,
          bririlin.unity.ui.Graphics.GetColorOfRGB(
            25, 26, 33),
          0x4, 34);
        // The bounding rect of frame 0 of the event picture becomes the clip for the animated
        // sprites; elements 2 and 3 are its width and height.
        short[] rect = resEvents_[eventId].seb[0].GetBoundingRect(0);
        g.ClearClip();

        g.SetClip(30, y + 2, rect[2], rect[3]);
        // Events 0 and 1 move two sprites by vertical offsets taken from pos1 and pos2. Each
        // eventAnim_ counter advances by one per draw and indexes the tables at half rate, so a
        // counter of 7 reads index 3. Past the end, the last entry is used; a negative counter
        // uses the first. nn is reused as the loop index.
        if (eventId == 0 || eventId == 1) {
          int[] pos1;
          int[] pos2;
          if (eventId == 0) {
            pos1 = new int[] {
                10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 0, 0, 0, 1, 2, 3, 4,
                4, 3, 2, 1, 2, 3, 4, 3, 2, 1, 0
              };
            pos2 = new int[] {
                5, 6, 7, 8, 9, 10, 9, 8, 7, 6, 5, 4, 3, 2, 1, 0, 0, 0, 1, 2,
                3, 4, 5, 6, 6, 5, 4, 3, 2, 1, 0
              };
          } else {
            pos1 = new int[] {
                0, 0, 1, 1, 2, 2, 3, 4, 4, 5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1,
                1, 1, 2, 3
              };
            pos2 = new int[] {
                5, 5, 6, 6, 7, 7, 6, 5, 4, 3, 2, 1, 0, 0, 1, 1, 2, 3, 4, 5, 6,
                6, 5, 4, 3
              };
          }
          nn = 0;
          for (; nn < eventAnim_.Length; nn++) {
            int idx1 = pos1[0];
            int idx2 = pos2[0];
            if (eventAnim_[nn] >= 0) {
              if (pos1.Length > eventAnim_[nn] / 2) {
                idx1 = pos1[eventAnim_[nn] / 2];
                idx2 = pos2[eventAnim_[nn] / 2];
              } else {
                idx1 = pos1[pos1.Length - 1];
                idx2 = pos2[pos2.Length - 1];
              }
            }
            resEvents_[eventId].seb[1].DrawFrame(
              g, 30 + 90, y + 81 + idx1 + 2, resEvents_[eventId].img, 0, 0);
            resEvents_[eventId].seb[1].DrawFrame(
              g, 30 + 90, y + 81 + idx2 + 2, resEvents_[eventId].img, 0, 1);
            eventAnim_[nn]++;
          }
        }
        g.ClearClip();
        // For events 0 and 1, an overlay sprite loops through its frames using frame_.
        if (eventId == 0) {
          apdat_.resCom_.seb[58].DrawFrame(
            g, 29, y + 2, apdat_.resCom_.img,
            frame_ % apdat_.resCom_.seb[58].GetMaxFrame(), -1);
        } else if (eventId == 1) {
          apdat_.resCom_.seb[48].DrawFrame(
            g, 29, y + 2, apdat_.resCom_.img,
            frame_ % apdat_.resCom_.seb[48].GetMaxFrame(), -1);
        }
        // The continue marker appears from frame 17 onward.
        if (frame_ >= 17) {
          apdat_.resCom_.seb[8].Draw(g, 28 + 175,
            y + 140, apdat_.resCom_.img, -1);
        }
        surface.GameView.AddTouch(2);
      } else if (type_ == 6) {
        // DrawWindow returns an array indexed by the WNDRET_ constants, and its box edges drive
        // the settings layout.
        int[] wnd = DrawWindow(g, 210, 186, LT("設定"), 4, 4, 42, 80, WNDFLAG_BOX);
        // 設定画面
        int left = wnd[WNDRET_BOX_LEFT] + 10;
        int y = wnd[WNDRET_BOX_TOP] + 10;
        int height = 24;
        int center = left + 58;
        int limRight = wnd[WNDRET_BOX_RIGHT] - 15;
        // One 24 px row is drawn per CONFIG_NAMES entry. nameWidth sizes the selection highlight
        // only in Japanese; other languages use a fixed 56 px.
        for (int ii = 0; ii < CONFIG_NAMES.Length; ii++) {
          int nameWidth = 29;
          if (ii == CONFIG_BGM || ii == CONFIG_SE) {
            nameWidth = 33;
          } else if (ii == CONFIG_ORIENTATION) {
            nameWidth = 27;
          }

          if (select_ == ii) {
            g.SetColor(main.AppData.COLOR_SELECT);
            if (MyFormBase.Jp()) {
              g.FillRect(left - 1, y - 1, nameWidth + 2, 14);
            } else {
              g.FillRect(left - 1, y - 1, 56, 14);
            }
          }
          int centerRight = left + 30;
          // The row's kind 6 touch starts at x=-120 and is 120+centerRight wide, so it covers
          // everything left of centerRight.
          surface.GameView.AddTouch(g
            , 6
            , -120, y - 6
            , 120 + centerRight, height
            , 131072 | ii);
          // 設定名
          g.SetColor(30, 30, 30);
          g.DrawString(CONFIG_NAMES[ii], left, y);
          // 値
          int value = GetTouchValue(CONFIG_VALUES[ii], 0);
          // Settings flagged in CONFIG_VALUE_REVERSE are stored inverted. (value+1)%2 swaps 0 and
          // 1 for display, and the touches below apply the same swap to the value they set.
          if (CONFIG_VALUE_REVERSE[ii]) {
            value = (value + 1) % 2;
          }

          // BGM, SE
          if (ii == CONFIG_BGM || ii == CONFIG_SE) {
            // Volume rows show the number with three touches. Kinds 21 and 20 sit around the
            // number, each valued ii combined with 131072, with extra values 65552 and 65554. A
            // kind 19 drag track between them carries CONFIG_VALUES[ii].
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
            g.DrawString(value, center - 12, y, 4);
            surface.GameView.AddTouch
              (g, 21, centerRight, y - 6, center + 20 - centerRight, height
              , 131072 | ii, bririlin.unity.surface.TouchOption.Create()
               .ExtendValues(65552));

            surface.GameView.AddTouch
            (g, 20, limRight - 20, y - 6, 240, height
            , 131072 | ii, bririlin.unity.surface.TouchOption.Create()
              .ExtendValues(65554));

            surface.GameView.AddTouch
              (g, 19, center + 20 + 5, y - 6, limRight - center - 22, height
            , CONFIG_VALUES[ii], bririlin.unity.surface.TouchOption.Drag(g.GetOriginX() + center + 20 + 5
                , g.GetOriginY(), limRight - center - 22, 0, 6, 0)
                   .Flag(4)
                   .ExtendValues(131072 | ii));

          } else {
            // 値
            for (int jj = 0; jj < CONFIG_VALUE_NAMES[ii].Length; jj++) {
              // GetEvenlyDivisionArea splits center to limRight into at least 2 equal slots and
              // returns slot jj's edges in tr[0] and tr[1].
              int[] tr
                = apdat_.GetEvenlyDivisionArea(center, limRight, 2, jj, main.AppData.ClampMin(CONFIG_VALUE_NAMES[ii].Length, 2));
              bool check = false;
              // Orientation stores -1 for its first choice and any other value for the second, so
              // value == jj cannot be used there.
              if (ii == CONFIG_ORIENTATION) {
                if (jj == 0 && value == -1) {
                  check = true;
                }
                if (jj == 1 && value != -1) {
                  check = true;
                }
              } else if (value == jj) {
                check = true;
              }
              if (check) {
                // The highlight is centred in the slot and is checkWidth+6 wide. For tr of 100 and
                // 140 with width 27, it starts at 104 and spans 33 px.
                int checkWidth = 27;
                if (CONFIG_VALUE_NAMES[ii].Length == 3) {
                  checkWidth = 24;
                }
                g.SetColor(main.AppData.COLOR_SELECT);
                g.FillRect(tr[0] + (tr[1] - tr[0]) / 2 - (checkWidth + 4) / 2 - 1,
                  y - 1, checkWidth + 4 + 2, 14);
              }
              g.SetColor(30, 30, 30);
              // Speed choice 0 is greyed and gets no touch while system save slot 11 is 0,
              // matching the red note in the footer.
              if (ii == CONFIG_SPEED && jj == 0 && apdat_.sysSave_.ints[11] == 0) {
                g.SetColor(128, 128, 128);
              }
              // The first orientation choice is greyed when both flags hold; unlike the speed
              // case, its touch is still added.
              if (ii == CONFIG_ORIENTATION && jj == 0 && GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION) {
                g.SetColor(128, 128, 128);
              }
              g.DrawString(CONFIG_VALUE_NAMES[ii][jj],
                tr[0] + (tr[1] - tr[0]) / 2, y, 2);
              if (ii == CONFIG_SPEED && jj == 0 && apdat_.sysSave_.ints[11] == 0) {
                continue;
              }
              int useValue;
              // Orientation's second choice sets the value returned by app_.GetOrientation().
              if (ii == CONFIG_ORIENTATION) {
                if (jj == 0) {
                  useValue = -1;
                } else {
                  useValue = app_.GetOrientation();
                }
              } else {
                useValue = jj;
                if (CONFIG_VALUE_REVERSE[ii]) {
                  useValue = (useValue + 1) % 2;
                }
              }
              // The first slot's touch reaches left to centerRight, and the last reaches 240 px
              // right, so the whole row responds. Middle slots get the slot plus 2 px on each
              // side.
              if (jj == 0) {
                surface.GameView.AddTouch(g
                  , 6
                  , centerRight, y - 6
                  , tr[1] + 4 / 2 - centerRight, height
                  , Tv(CONFIG_VALUES[ii], useValue), bririlin.unity.surface.TouchOption.Create()
                  .ExtendValues(131072 | ii));
              }else if (jj == CONFIG_VALUE_NAMES[ii].Length - 1) {
                surface.GameView.AddTouch(g
                  , 6
                  , tr[0] - 4 / 2, y - 6
                  , 240, height
                  , Tv(CONFIG_VALUES[ii], useValue), bririlin.unity.surface.TouchOption.Create()
                  .ExtendValues(131072 | ii));
              }else {
                surface.GameView.AddTouch(g
                  , 6
                  , tr[0] - 4 / 2, y - 6
                  , tr[1] - tr[0] + 4, height
                  , Tv(CONFIG_VALUES[ii], useValue), bririlin.unity.surface.TouchOption.Create()
                  .ExtendValues(131072 | ii));
              }
            }
            // 矢印
            apdat_.resCom_.DrawSeb(g, center - 7 - loopCounter_ % 20 / 5, y + 4, 9, 3);
            // The arrows bob outward by loopCounter_ % 20 / 5, a step from 0 to 3 px every 5
            // loops.
            apdat_.resCom_.DrawSeb(g, limRight + 0 + loopCounter_ % 20 / 5, y + 4, 9, 1);
          }

          y += height;
        }
        // 説明 窓下部
        y = GetBoxFooterY(wnd[WNDRET_BOX_BOTTOM]);
        // The footer explains the selected row, and rows without a case leave it empty.
        if (select_ == CONFIG_QUALITY) {
          g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
          g.DrawString(LT("速度優先にすると一部の演出や"),
                       wnd[WNDRET_BOX_LEFT] + 15, y, 17);
          g.DrawString(LT("表示が削除されます"),
                       wnd[WNDRET_BOX_LEFT] + 15, y + 18, 17);
        } else if (select_ == CONFIG_SPEED) {
          g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
          g.DrawString(LT("ゲームの動作速度を変更します"),
                       wnd[WNDRET_BOX_LEFT] + 15, y, 17);
          g.SetColor(main.AppData.COLOR_RED);
          g.DrawString(LT("ｹﾞｰﾑをｸﾘｱすると変更できます"),
                       wnd[WNDRET_BOX_LEFT] + 15, y + 18);
        } else if (select_ == CONFIG_BGM || select_ == CONFIG_SE) {
          g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
          g.DrawString(LT("ゲーム中のボリュームを"),
                       wnd[WNDRET_BOX_LEFT] + 15, y, 17);
          g.DrawString(LT("設定します"),
                       wnd[WNDRET_BOX_LEFT] + 15, y + 18, 17);
        } else if (select_ == CONFIG_ORIENTATION) {
          if (GameDefines.ADMOB_ENABLE && bririlin.common.cfg.Config.TRIAL_VERSION) {
             g.SetColor(main.AppData.COLOR_RED);
             g.DrawString(LT("横画面モードは"),
                          wnd[WNDRET_BOX_LEFT] + 15, y, 17);
             g.DrawString(LT("正式版でご利用頂けます!!"),
                          wnd[WNDRET_BOX_LEFT] + 15, y + 18, 17);
          } else {
            g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
            g.DrawString(LT("本体の向きに合わせて"),
                         wnd[WNDRET_BOX_LEFT] + 15, y, 17);
            g.DrawString(LT("画面を回転するか設定します"),
                         wnd[WNDRET_BOX_LEFT] + 15, y + 18, 17);
          }
        }
      } else if (type_ == 7) {
        // Outside Japanese, the manual window widens by 40 px and side elements shift by half
        // that.
        int expWidth = 0;
        if (!MyFormBase.Jp()) {
          expWidth = 40;
        }
        int wndFlag = 0;
        int[] wnd
          = DrawWindow(g, 200 + expWidth, 200, LT("遊び方") + " " + (page_ + 1) + "/"
          + apdat_.manualTexts_.Length, 7, 26 - 1, 9, wndFlag);
        // Kind 1 arrow touches with values 16 and 18 flank the title and bob with frame_.
        surface.GameView.AddTouch(g, 1, 44 - frame_ % 20 / 5 - expWidth / 2, 25
                                  , apdat_.resCom_.seb[9], 3, 16);
        surface.GameView.AddTouch(g, 1, 193 + frame_ % 20 / 5 + expWidth / 2, 25
                                  , apdat_.resCom_.seb[9], 1, 18);
        apdat_.DrawBox(g, 25 - expWidth / 2, 51, 203 + expWidth / 2, 202);
        // The last manual page shows an about screen with a scene from eventIds_[0] instead of
        // text.
        if (page_ == apdat_.manualTexts_.Length - 1) {
          int eventId = eventIds_[0];

          resEvents_[eventId].seb[0].DrawFrame(
              g, 120, wnd[WNDRET_TOP] + 30, resEvents_[eventId].img, 1, -1);
          g.SetColor(main.AppData.COLOR_EVENT_RECT);
          short[] rect = resEvents_[eventId].seb[0].GetBoundingRect(1);
          int rectx = 120 - rect[2] / 2 - 1;
          int recty = wnd[WNDRET_TOP] + 30 - 1;
          int rectw = rect[2] + 1;
          int recth = rect[3] + 1;
          g.SetColor(main.AppData.COLOR_EVENT_RECT);
          g.DrawRect(rectx, recty, rectw, recth);

          g.SetClip(120 - rect[2] / 2, wnd[WNDRET_TOP] + 30, rect[2], rect[3]);
          // ary1_ holds the scene's humans. The first two are always drawn and the third only when
          // value2_ is 0; value2_ of 1 also shifts the first one to frame 1.
          game.Human h1 = (game.Human)ary1_.ElementAt(0);
          int offsetX = 0;
          if (value2_ == 1) {
            offsetX = 1;
          }
          apdat_.DrawCharacter(g, (int)h1.x_, (int)h1.y_
            , 133, offsetX
            , 0, h1.body_, h1.face_, -1, -1);
          resEvents_[eventId].seb[44].DrawFrame(g, (int)h1.x_ - 22 + 12
            , (int)h1.y_ + 4, resEvents_[eventId].img, offsetX, -1);

          game.Human h2 = (game.Human)ary1_.ElementAt(1);
          apdat_.DrawCharacter(g, (int)h2.x_, (int)h2.y_
            , 2, h2.frame_ % apdat_.resBody_.seb[2].GetMaxFrame(),
            0, h2.body_, h2.face_, -1, -1);
          apdat_.resBody_.seb[134].DrawFrame(g
                   , (int)h2.x_ + 4, (int)h2.y_ - 22 + (h2.frame_ / 10 % 2)
                   , apdat_.resBody_.img, 0, -1);

          if (value2_ == 0) {
            game.Human h3 = (game.Human)ary1_.ElementAt(2);
            apdat_.DrawCharacter(g, (int)h3.x_, (int)h3.y_
              , 33, h3.frame_ % apdat_.resBody_.seb[33].GetMaxFrame(),
              0, h3.body_, h3.face_, -1, -1);
            apdat_.resBody_.seb[134].DrawFrame(g
                   , (int)h3.x_, (int)h3.y_ - 12 + (h3.frame_ / 10 % 2)
                   , apdat_.resBody_.img, 0, -1);
          }
          g.ClearClip();

          // このゲームについて
          g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(30, 30, 30));
          g.DrawString(LT("このゲームについて"), 120, 70, 2);
          g.SetColor(main.AppData.COLOR_BLACK);
          g.DrawString(LT("大空ﾍｸﾀｰﾙ農園") + " " + (bririlin.common.cfg.Config.TRIAL_VERSION ? LT("Lite版") : string.Empty), 120, 170, 2);
          g.DrawString(LT("(C)カイロソフト"), 120, 186, 2);
        } else {
          textLay_.Draw(g, 27 - expWidth / 2, 70);
        }
        surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 9) {
        // The paged text window is centred on 120,120.
        int wndWidth = 196;
        int wndHeight = 183;
        int wndY = 120 - wndHeight / 2;
        int wndX = 120 - wndWidth / 2;
        int gradation1 = bririlin.unity.ui.Graphics.GetColorOfRGB(34, 34, 34);
        int gradation2 = bririlin.unity.ui.Graphics.GetColorOfRGB(179, 179, 179);
        int gradation3 = bririlin.unity.ui.Graphics.GetColorOfRGB(0, 162, 24);
        main.AppData.FillRect3(g, wndX, wndY, wndWidth, wndHeight
          , gradation1, gradation2, gradation3);
        main.AppData.DrawGradation(g, wndX + 3, wndY + 3, wndWidth - 6, wndHeight - 5, 0
          , 89, 15, 0
          , 151, 13);
        apdat_.resCom_.seb[54].DrawFrame(
          g, 120, wndY + 2, apdat_.resCom_.img, 0, -1);
        int wnd2Width = 178;
        int wnd2Height = 164;
        int wnd2X = 120 - wnd2Width / 2;
        int wnd2Y = wndY + 23 - 10;
        int wnd2Y2 = wnd2Y + wnd2Height;
        int gradation4 = bririlin.unity.ui.Graphics.GetColorOfRGB(96, 108, 105);
        int gradation5 = bririlin.unity.ui.Graphics.GetColorOfRGB(202, 214, 205);
        int gradation6 = bririlin.unity.ui.Graphics.GetColorOfRGB(247, 253, 247);
        int colorLine = bririlin.unity.ui.Graphics.GetColorOfRGB(104, 134, 212);
        main.AppData.FillRect3(g, wnd2X, wnd2Y, wnd2Width, wnd2Height, gradation4, gradation5, gradation6);
        g.SetColor(colorLine);
        g.DrawRect(wnd2X + 5, wnd2Y + 3, wnd2Width - 10 - 1, wnd2Height - 6 - 2);
        apdat_.resCom_.seb[54].DrawFrame(
          g, 120, wndY + 23, apdat_.resCom_.img, 4, -1);

        if (apdat_.IsTopForm(this)) {
          surface.GameView.AddTouch
          (g
            , 1
          , 44 - frame_ % 20 / 5
          , wndY + 26, apdat_.resCom_.seb[9], 3, 16);
          surface.GameView.AddTouch
            (g
            , 1
            , 193 + frame_ % 20 / 5
            , wndY + 26, apdat_.resCom_.seb[9], 1, 18);
        }
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(246, 245, 243));
        // The heading replaces <name> in text_ with the save's first string.
        g.DrawString(bririlin.unity.util.StringUtil.Replace(
          text_, "<name>", apdat_.save_.strs[0]), 120, wndY + 28, 2);
        // The text layout is drawn from an offset of page_*18*6, so page 2 starts 216 units in.
        textLay_.Draw(
          g, wnd2X + 10, wnd2Y + 25, page_ * 18 * 6);
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(42, 37, 84));
        g.DrawString(((page_ + 1) + "/" + pagesNum_), 120, wnd2Y2 - 20,
                     2);

        apdat_.resCom_.seb[54].DrawFrame(
          g, 120, wndY + 2, apdat_.resCom_.img, 1, -1);

        apdat_.resCom_.seb[54].DrawFrame(
          g, wndX + 5, wndY + 161, apdat_.resCom_.img, 2, -1);
        apdat_.resCom_.seb[54].DrawFrame(
          g, wndX + wndWidth - 30, wndY + 161, apdat_.resCom_.img, 3, -1);

        surface.GameView.AddTouch(2, bririlin.unity.surface.TouchOption.Create(2));
      } else if (type_ == 10) {
        return;
      } else if (type_ == 11)
      {
        // In the ending window, each ary1_ item is a long[]. Element 0 is the row kind, element 1
        // an event log index for kind 2, and element 2 the amount shown and summed.
        int[] wnd = DrawWindow(g, 224, 174, LT("エンディング"), 8, 21, 21, 0);
        int left = wnd[WNDRET_LEFT] + 5;
        int right = wnd[WNDRET_RIGHT] - 5;
        int top = wnd[WNDRET_TOP] + 58;
        int bottom = wnd[WNDRET_TOP] + 39 + 82;
        // エリア
        apdat_.DrawBox(g, left, top, wnd[WNDRET_RIGHT] - 5
          , wnd[WNDRET_TOP] + 39 + 82);
        // スクロールバー
        int scrollbarWidth = 0;
        int max = 4;
        int num = ary1_.Size();
        int height = bottom - top - 3;
        // The scrollbar touch receives the row count, 4 visible rows and 131072.
        surface.GameView.AddTouch(g, 12, right + 1, top + 1, 3, height + scrollbarWidth, 262144, bririlin.unity.surface.TouchOption.Create(new int[] { num, max, 131072 }));
        int x = left + 4;
        int textLeft = left + 4 + 20;
        int textRight = right - 10;
        int y = top + 4;
        // Up to 4 rows starting at scrollValue_ are listed. Each row's kind 11 touch carries its
        // absolute index combined with 131072.
        for (int ii = 0; ii < ary1_.Size() && ii < 4; ii++) {
          int index = ii + scrollValue_;
          long[] datas = (long[])ary1_.ElementAt(index);
          if (datas[0] == 2) {
            data.EventLog log
            = apdat_.eventLog_[(int)datas[1]];
            // Event log type 1 takes its icon from sheet 50 and other types from sheet 140, with
            // icon_ as the frame.
            if (log.type_ == 1) {
              apdat_.resCom_.seb[50].DrawFrame(
                g, x - (MyFormBase.Jp() ? 0 : 2), y - 2, apdat_.resCom_.img, log.icon_, -1);
            } else {
              apdat_.resCom_.seb[140].DrawFrame(
                g, x - (MyFormBase.Jp() ? 0 : 2), y - 2, apdat_.resCom_.img, log.icon_, -1);
            }
            g.SetColor(main.AppData.COLOR_BLACK);
            g.DrawString(LF("11,-5,+1"),
                         log.name_, textLeft, y);
            g.DrawString(LF("11,+7,+1"),
                         bririlin.unity.util.StringUtil
                         .Replace(LT(""), main.AppData.CommaSeparate(datas[2])),
                         textRight, y, 4);
          } else if (datas[0] == 0) {
            g.SetColor(main.AppData.COLOR_BLACK);
            g.DrawString(LF("11,-5,+1"),
                         LT("累計出荷金額"), textLeft, y);
            g.DrawString(LF("11,+7,+1"),
                         bririlin.unity.util.StringUtil.Replace(LT(""),
                                                             java.lang.JString.ValueOf(datas[2])),
                         textRight, y, 4);
          } else if (datas[0] == 1) {
            g.SetColor(main.AppData.COLOR_BLACK);
            g.DrawString(LF("11,-5,+1"),
                         LT("累計収穫量"), textLeft, y, 1);
            g.DrawString(LF("11,+7,+1"),
                         bririlin.unity.util.StringUtil.Replace(LT(""),
                                                             java.lang.JString.ValueOf(datas[2])),
                         textRight, y, 4);
          } else if (datas[0] == 3) {
            g.SetColor(main.AppData.COLOR_BLACK);
            g.DrawString(LF("11,-5,+1"),
               LT("所持金"), textLeft, y, 1);
            g.DrawString(LF("11,+7,+1"),
               bririlin.unity.util.StringUtil.Replace(LT(""),
                                                   java.lang.JString.ValueOf(datas[2])),
               textRight, y, 4);
          }
          surface.GameView.AddTouch(g, 11, left, y, wnd[WNDRET_BOX_WIDTH] + 1, 16, 131072 | index);
          y += 16;
        }
        // 下部積算
        int per = 1;
        // The score counts up. After frame 20, the first 4 + (frame_-20) rows are summed, so frame
        // 22 sums six rows; before that the score reads 0.
        int yenValue = 0;
        if (frame_ > 20) {
          for (int ii = 0; ii < ary1_.Size() && ii < 4 + (frame_ - 20) * per; ii++) {
            long[] datas = (long[])ary1_.ElementAt(ii);
            yenValue += (int)datas[2];
          }
        }
        main.AppData.FillRect2(g, left + 5, wnd[WNDRET_TOP] + 10, right - left - 10, 24
          , bririlin.unity.ui.Graphics.GetColorOfRGB(48, 164, 132)
          , bririlin.unity.ui.Graphics.GetColorOfRGB(246, 254, 252));
        g.SetColor(main.AppData.COLOR_BLACK);
        g.DrawString(LT("累計出荷金額"), left + 5 + 6, wnd[WNDRET_TOP] + 20);
        apdat_.DrawNumConnmaImage(g, 20, string.Empty,
          apdat_.save_.lngs[1], main.AppData.NUM_YEN,
          right - 10, wnd[WNDRET_TOP] + 21, 0, 4);
        g.SetColor(main.AppData.COLOR_BLACK);
        g.DrawString(LT("累計収穫量"), left + 5 + 6, wnd[WNDRET_TOP] + 20 + 16);
        apdat_.DrawNumConnmaImage(g, 20, string.Empty,
          apdat_.save_.lngs[4], main.AppData.NUM_KO,
          right - 10, wnd[WNDRET_TOP] + 21 + 16, 0, 4);
        main.AppData.FillRect3(g, wnd[WNDRET_LEFT] + 25, wnd[WNDRET_TOP] + 4, 172, 19
     , bririlin.unity.ui.Graphics.GetColorOfRGB(246, 254, 252)
     , bririlin.unity.ui.Graphics.GetColorOfRGB(48, 164, 132)
     , bririlin.unity.ui.Graphics.GetColorOfRGB(144, 229, 201));
        // 最終スコア
        g.DrawString(LF(",-2,"),
                     LT("最終スコア"), wnd[WNDRET_LEFT] + 38, wnd[WNDRET_TOP] + 7, 1
                     , main.AppData.COLOR_BLACK);
        apdat_.DrawNumConnmaImage(g, 21, string.Empty, yenValue, string.Empty,
          wnd[WNDRET_LEFT] + 172 + (MyFormBase.Jp() ? 0 : 15), wnd[WNDRET_TOP] + 9, 0, 4);
        g.SetColor(main.AppData.COLOR_BLACK);
        // The tally label stays while frame_-20 is below the row count minus 4. With 10 rows it
        // shows until frame 26, and then the close command replaces it.
        if (frame_ - 20 < ary1_.Size() * per - 4) {
          g.DrawString(LT("集計中"), 120, wnd[WNDRET_BOTTOM] - 18, 2);
        } else {
          int[] tr = DrawCommand(g, LT("閉じる"), 120,
                                 wnd[WNDRET_BOTTOM] - 18, 2, true, 10, true);
          // hs sums every row. When it exceeds GetHighScore, a badge shows on the first 10 of
          // every 20 values of draw_.
          long hs = 0;
          for (int ii = 0; ii < ary1_.Size(); ii++) {
            long[] datas = (long[])ary1_.ElementAt(ii);
            hs += datas[2];
          }
          if (hs > apdat_.GetHighScore() && draw_ / 10 % 2 == 0) {
            apdat_.resCom_.seb[135].DrawFrame(
             g, wnd[WNDRET_LEFT] + 38 + 60, wnd[WNDRET_TOP] + 7 - (MyFormBase.Jp() ? 0 : 1), apdat_.resCom_.img, 0, -1);
          }
          // The close touch uses the rect returned by DrawCommand, widened by 40 px on every side.
          surface.GameView.AddTouch(g, 2, tr[0], tr[1], tr[2], tr[3], 0, bririlin.unity.surface.TouchOption.Create(2)
            .Margin(40, 40, 40, 40));
        }
      } else if (type_ == 15) {
        // In the build catalogue, frame_ climbs to 3, and outlines, fills, clips and cell touches
        // scale by frame_/maxFrame, so the panel opens over three draws. At frame 1 the outline is
        // 209*1/3 = 69 px wide.
        int top = 4;
        int maxFrame = 3;
        int width = 209;
        int height = 187;
        int left = (240 - width) / 2;
        frame_++;
        if (frame_ > maxFrame) {
          frame_ = maxFrame;
        }
        // 枠
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(23, 93, 64));
        g.DrawRect(left, top + 24, width * frame_ / maxFrame, height * frame_ / maxFrame);
        if (isinvest) {
          g.SetRenderMode(1, 204, 50);
        }
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(45, 250, 152));
        g.FillRect(left + 1, top + 26, (width - 1) * frame_ / maxFrame, 22 * frame_ / maxFrame);
        // Each inner divider appears only once the growing width has passed its position.
        if (left + (width - 2) * frame_ / maxFrame > left + 2) {
          g.FillRect(left + 2, top + 26 + 22, 1, (height - 2) * frame_ / maxFrame - 22);
        }
        if (left + (width - 2) * frame_ / maxFrame > left + 144) {
          g.FillRect(left + 80 + 22, top + 26 + 22, 1, (height - 2) * frame_ / maxFrame - 22);
        }
        if (left + (width - 2) * frame_ / maxFrame > left + width - 10) {
          g.FillRect(left + width - 7, top + 26 + 22, 1, (height - 2) * frame_ / maxFrame - 22);
        }
        if (left + (width - 2) * frame_ / maxFrame > left + width - 8) {
          g.FillRect(left + width - 1, top + 26 + 22, 1, (height - 2) * frame_ / maxFrame - 22);
        }
        if (top + 26 + (height - 2) * frame_ / maxFrame > top + 210) {
          g.FillRect(left + 2, top + 210, 206, 1);
        }
        if (isinvest) {
          g.SetRenderMode(0, 255, 0);
        }
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(50, 191, 105));
        g.FillRect(left + 1, top + 25, (width - 1) * frame_ / maxFrame, 1);
        g.FillRect(left + 1, top + 25, 1, (height - 2) * frame_ / maxFrame);
        g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(49, 102, 139));
        g.FillRect(left + 3, top + 26 + 19, 205, 1);

        // タブ
        int tabWidth = 48;
        int tabHeight = 17;
        string[] tabNames = new string[] { LT("環境"), LT("作物"), LT("施設") };
        int[] tabCategories = new int[] { 0, 1, 2 };
        for (int ii = 0; ii < tabNames.Length; ii++) {
          int tx = left + 4 + tabWidth * ii;
          int textColor;
          if (ii == buildCategory_) {
            main.AppData.FillRect(g, tx, top + 20, tabWidth, tabHeight,
              bririlin.unity.ui.Graphics.GetColorOfRGB(124, 136, 0));
            main.AppData.DrawGradation(g, tx + 1, top + 21, tabWidth - 2, tabHeight - 2,
              255, 250, 82, 255, 254, 173);
            textColor = bririlin.unity.ui.Graphics.GetColorOfRGB(95, 86, 0);
          } else {
            main.AppData.FillRect(g, tx, top + 20, tabWidth, tabHeight,
              bririlin.unity.ui.Graphics.GetColorOfRGB(0, 99, 25));
            main.AppData.DrawGradation(g, tx + 1, top + 21, tabWidth - 2, tabHeight - 2,
              20, 156, 57, 17, 175, 91);
            textColor = bririlin.unity.ui.Graphics.GetColorOfRGB(243, 255, 218);
          }
          g.SetColor(textColor);
          g.DrawString(LF("11,,"), tabNames[ii], tx + tabWidth / 2, top + 30, 2);
          bool hasNew = false;
          // A tab shows the new badge when any chip model in its category has state_ 1, fails
          // Check(2), and is either new_ or has a zero count in map_.modelTable_.
          for (int jj = 0; jj < apdat_.chipModels_.Length; jj++) {
            if (apdat_.chipModels_[jj] == null) {
              continue;
            }
            if (apdat_.chipModels_[jj].state_ != 1) {
              continue;
            }
            if (apdat_.chipModels_[jj].Check(2)) {
              continue;
            }
            if (apdat_.chipModels_[jj].new_ || apdat_.map_.modelTable_[apdat_.chipModels_[jj].id_] == 0) {
              if (apdat_.chipModels_[jj].category_ == tabCategories[ii]) {
                hasNew = true;
                break;
              }
            }
          }
          if (hasNew) {
            int newFrame = 0;
            // The badge uses frame 1 for the first 10 of every 20 loops, so it blinks.
            if (loopCounter_ % 20 / 10 == 0) {
              newFrame = 1;
            }
            apdat_.resCom_.seb[52].DrawFrame(
              g, tx + 3, top + 26, apdat_.resCom_.img, newFrame, -1);
          }
        }

        // 一覧
        int cellWidth = 100;
        int cellHeight = 33;
        // Six cells are laid out two per row over three rows. The item index is scrollValue_*2 +
        // ii, so scrollValue_ counts rows.
        for (int ii = 0; ii < 6; ii++) {
          int col = ii % 2;
          int row = ii / 2;
          if (isinvest) {
            g.SetRenderMode(1, 204, 50);
          }
          int cx = left + 3 + cellWidth * col;
          int cy = top + 30 + cellHeight * row + 2;
          // A cell is highlighted when select_ equals its item index, and cells past the list
          // still get a background and a touch.
          DrawBuildBack(g, cx, cy, cellWidth - 1, cellHeight - 1, select_ == scrollValue_ * 2 + ii);
          if (isinvest) {
            g.SetRenderMode(0, 255, 0);
          }
          surface.GameView.AddTouch(g, 11, cx, cy
            , (cellWidth + 1) * frame_ / 3, (cellHeight + 2) * frame_ / maxFrame
            , 131072 | scrollValue_ * 2 + ii, bririlin.unity.surface.TouchOption.Create(16)
            .Margin(col == 0 ? 10 : 0, 0, 0, 0));
          g.SetColor(bririlin.unity.ui.Graphics.GetColorOfRGB(41, 47, 83));
          int index = scrollValue_ * 2 + ii;
          if (index < buildList_[buildCategory_].Length) {
            int iconX = left + 3 + cellWidth * col + (cellWidth - 60) / 2;
            int iconY = top + 30 + cellHeight * row + 44 - 2 - 25;
            g.SetClip(left + 5 + cellWidth * col, top + 22 + cellHeight * row,
              (cellWidth - 4) * frame_ / maxFrame, (cellHeight - 4) * frame_ / maxFrame);
            apdat_.resCom_.seb[16].Draw(g, left + 3 + cellWidth * col + cellWidth / 2,
              top + 22 + cellHeight * row + cellHeight - 4, apdat_.resCom_.img, -1);
            g.ClearClip();
            g.SetClip(left + 5 + cellWidth * col, top + 22 + cellHeight * row,
              (cellWidth - 5) * frame_ / maxFrame, (cellHeight - 4) * frame_ / maxFrame);
            // An entry[0] of -1 or -2 marks one of the two commands named in the footer; otherwise
            // entry[1] indexes chipModels_.
            int[] entry = buildList_[buildCategory_][index];
            int area = -1;
            if (entry[0] == -1) {
              apdat_.resCom_.seb[11].Draw(g, iconX, iconY + 5, apdat_.resCom_.img, -1);
            } else if (entry[0] == -2) {
              apdat_.resCom_.seb[24].Draw(g, iconX, iconY + 12, apdat_.resCom_.img, -1);
            } else {
              data.ChipModel chip = apdat_.chipModels_[entry[1]];
              int widthNum = chip.GetWidthNum() - 1;
              int heightNum = chip.GetHeightNum() - 1;
              // The model is shifted by its footprint to stay centred. For 2 by 3 cells (widthNum
              // 1, heightNum 2), chipX = iconX - 15 and chipY = iconY + 11, because -45/4
              // truncates to -11.
              int chipX = iconX - (-widthNum + heightNum) * 30 / 2;
              int chipY = iconY - (-widthNum - heightNum) * 15 / 4;
              apdat_.DrawChipModel(g, chip, chipX, chipY + 6, false, chip.frame_, 0);
              // Chips of type_ 16 that fail Check(268435456) show a marker with the
              // GetEmployCharacterList size, bobbing with draw_.
              if (chip.type_ == 16 && !chip.Check(268435456)) {
                apdat_.resCom_.seb[28].DrawFrame(
                  g, iconX + 30, iconY + 6 + draw_ / 10 % 2, apdat_.resCom_.img, 0, -1);
                int employNum = apdat_.GetEmployCharacterList().Size();
                apdat_.DrawNumImage(g, 21, string.Empty, employNum, string.Empty,
                  iconX + 30 + 26, iconY - 10 + draw_ / 10 % 2, 0, 4);
              }
              if (!chip.Check(2)) {
                if (chip.new_ || apdat_.map_.modelTable_[chip.id_] == 0) {
                  int newFrame = 0;
                  if (loopCounter_ % 20 / 10 == 0) {
                    newFrame = 1;
                  }
                  apdat_.resCom_.seb[52].DrawFrame(
                    g, left + 3 + cellWidth * col + 2, top + 30 + cellHeight * row + 3,
                    apdat_.resCom_.img, newFrame, -1);
                }
              }
              // Chips passing Check(64) print entry[0] after a colon near the cell's lower right.
              if (chip.Check(64)) {
                iconX = left + 3 + cellWidth * col + (cellWidth - 5);
                iconY = top + (30 + cellHeight * row) + 40;
                apdat_.DrawNumImage(g, 4, ":" + entry[0], iconX - 2, iconY + 4, 0, 4);
              }
              // area, the footprint cell count, is printed only for the selected cell; command
              // entries leave it at -1.
              area = chip.GetWidthNum() * chip.GetHeightNum();
            }
            g.ClearClip();
            if (area != -1 && index == select_) {
              apdat_.DrawNumImage(g, 23, area, left + 3 + cellWidth * col + 2,
                top + 22 + cellHeight * row + cellHeight - 14);
              apdat_.resCom_.seb[122].DrawFrame(
                g, left + 3 + cellWidth * col + 9, top + 22 + cellHeight * row + cellHeight - 13,
                apdat_.resCom_.img, 0, -1);
            }
          }
        }
        // Tab touches carry 327680 combined with the tab index and extend 30 px downward.
        for (int ii = 0; ii < 3; ii++) {
          int tx = left + 4 + tabWidth * ii;
          surface.GameView.AddTouch(g, 3, tx, top + 20, tabWidth, tabHeight, 327680 | ii,
            bririlin.unity.surface.TouchOption.Create().Margin(0, 0, 30, 0));
        }
        // 矢印
        surface.GameView.AddTouch(g, 18, left + 2 + tabWidth * 0 - loopCounter_ % 20 / 5, top + 29
          , apdat_.resCom_.seb[9], 3, 16, bririlin.unity.surface.TouchOption.Create().Margin(22, 5, 20, 5));
        // The scrollbar after these arrows gets (count+1)/2 rows with 3 visible, so 7 entries give
        // 4 rows.
        surface.GameView.AddTouch(g, 18, left + 8 + tabWidth * (tabCategories.Length - 1) + tabWidth + loopCounter_ % 20 / 5, top + 29
          , apdat_.resCom_.seb[9], 1, 18, bririlin.unity.surface.TouchOption.Create().Margin(5, 22, 20, 5));
        // スクロールバー
        surface.GameView.AddTouch(g, 14, left + width - 5, top + 31, 3, 160, 262144,
          bririlin.unity.surface.TouchOption.Create(new int[] { (buildList_[buildCategory_].Length + 1) / 2, 3, 131072 }));

        // 下部情報
        int saveOriginX = g.GetOriginX();
        int saveOriginY = g.GetOriginY();
        g.SetOrigin(0, 0);
        int gameWidth = main.AppData.ClampMin(view_.GetGameWidth(), 240 + view_.GetSideSoftWidth() * 2);
        int sideSoftWidthLt = view_.GetSideSoftWidth();
        int wnfWidthLt = gameWidth - sideSoftWidthLt * 2;
        int footerLeft = sideSoftWidthLt;
        // BeginTempRender returns the Graphics to draw on, so g is replaced until EndTempRender(g,
        // 22) returns it. The two calls must stay paired.
        g = apdat_.BeginTempRender(g);
        apdat_.DrawSebScale(g, footerLeft, view_.GetGameHeight() - 22, apdat_.resCom_.seb[42], 0, wnfWidthLt, -1);
        // The footer names the selected entry. For a model it also shows price_, in red when it
        // exceeds save lngs[0].
        if (select_ < buildList_[buildCategory_].Length) {
          int[] selected = buildList_[buildCategory_][select_];
          string text = string.Empty;
          int price = -1;
          data.ChipModel chip = null;
          if (selected[0] == -1) {
            text = LT("撤去");
          } else if (selected[0] == -2) {
            text = LT("配置換え");
          } else {
            chip = apdat_.chipModels_[selected[1]];
            text = chip.name_;
            price = chip.price_;
          }
          const int MARGIN_BOTTOM = 17;
          int priceY = view_.GetGameHeight() - MARGIN_BOTTOM + 1;
          g.SetColor(main.AppData.COLOR_WHITE);
          // The name and price are raised by configData_[type_][2].
          g.DrawString(LF("10,,"), text, footerLeft + 8, priceY - configData_[type_][2]);

          if (price != -1) {
            g.SetColor(main.AppData.COLOR_WHITE);
            if (price > apdat_.save_.lngs[0]) {
              g.SetColor(main.AppData.COLOR_RED);
            }
            g.DrawString(LF("10,,"), YEN(price), footerLeft + wnfWidthLt - 8, priceY - configData_[type_][2]
              , 4);
          }
        }
        g = apdat_.EndTempRender(g, 22);
        g.SetOrigin(saveOriginX, saveOriginY);
      } else {
        DrawOtherScreens(g);
      }
    }
  }
}
