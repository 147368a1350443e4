-- GameFour.db: the story's words and the job table, built with
--   sqlite3 GameFour.db < GameFour.sql   (in this folder, after removing the old GameFour.db)
-- Every id 0-523 is filled by repeating a short list of words over the ids.

CREATE TEMP TABLE n AS
  WITH RECURSIVE c(i) AS (SELECT 0 UNION ALL SELECT i + 1 FROM c WHERE i < 523) SELECT i FROM c;

-- What a job asks of the statuses: small amounts of one or two statuses, nothing on every 4th row.
CREATE TABLE StatusList (
  ID INTEGER PRIMARY KEY,
  Pedigree INTEGER NOT NULL,
  Sports INTEGER NOT NULL,
  Music INTEGER NOT NULL,
  Illust INTEGER NOT NULL,
  Literature INTEGER NOT NULL,
  Machine INTEGER NOT NULL,
  Communication INTEGER NOT NULL,
  Education INTEGER NOT NULL,
  Medicine INTEGER NOT NULL,
  Entertainment INTEGER NOT NULL,
  Nature INTEGER NOT NULL,
  Craftsman INTEGER NOT NULL,
  Physical INTEGER NOT NULL,
  Servant INTEGER NOT NULL,
  Brain INTEGER NOT NULL,
  Food INTEGER NOT NULL,
  Creator INTEGER NOT NULL,
  ForeignCo INTEGER NOT NULL,
  Aesthetics INTEGER NOT NULL,
  Business INTEGER NOT NULL,
  Mathematics INTEGER NOT NULL,
  Law INTEGER NOT NULL,
  Individual INTEGER NOT NULL,
  Curiosity INTEGER NOT NULL,
  Fantasy INTEGER NOT NULL
);
INSERT INTO StatusList SELECT i,
  min(2, (i % 4 > 0) * ((i % 25 = 0) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 0) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 1) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 1) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 2) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 2) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 3) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 3) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 4) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 4) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 5) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 5) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 6) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 6) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 7) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 7) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 8) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 8) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 9) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 9) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 10) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 10) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 11) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 11) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 12) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 12) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 13) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 13) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 14) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 14) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 15) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 15) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 16) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 16) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 17) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 17) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 18) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 18) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 19) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 19) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 20) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 20) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 21) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 21) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 22) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 22) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 23) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 23) * (i % 3 = 0))),
  min(2, (i % 4 > 0) * ((i % 25 = 24) * (1 + i / 25 % 2) + ((i * 7 + 3) % 25 = 24) * (i % 3 = 0)))
FROM n;

CREATE TABLE Enemy (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Enemy SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["ピーマン","早起き","雷","宿題","満員電車","上司","締め切り","虫","寒さ","人混み","誘惑","ライバル"]' AS w);

CREATE TABLE Power (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Power SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["根性","笑顔","記憶力","足の速さ","優しさ","運","ひらめき","体力","努力","勇気","計算力","声の大きさ"]' AS w);

CREATE TABLE Challenge (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Challenge SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["かけっこに 挑み","受験に 挑み","告白に 挑み","大会に 出場し","起業に 挑み","登山に 挑み","料理に 挑み","発表会に 出て","留学に 挑み","試合に 出て"]' AS w);

CREATE TABLE MiddlePosition (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO MiddlePosition SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["泣き虫","ガキ大将","人気者","天才","王子様","甘えん坊","いたずらっ子","優等生","恥ずかしがり屋","冒険家"]' AS w);

CREATE TABLE Comprehension (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Comprehension SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["人生は 旅だ","お金が 全て","愛こそ 全て","努力は 裏切らない","明日は 明日の 風が吹く","好きこそ 物の 上手なれ","時は 金なり","笑う門には 福来る"]' AS w);

CREATE TABLE Job (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Job SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["パン屋","医者","歌手","画家","作家","エンジニア","芸人","勇者","先生","農家","大工","社長","天下人","プロ野球選手","宇宙飛行士","パティシエ"]' AS w);

CREATE TABLE Life (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Life SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["幸せな 毎日","平凡な 日々","波乱万丈な 人生","静かな 老後","にぎやかな 家庭","世界一周の 旅","のんびりした 暮らし","伝説の 晩年"]' AS w);

CREATE TABLE Place (id INTEGER PRIMARY KEY, name TEXT NOT NULL);
INSERT INTO Place SELECT i, json_extract(w, '$[' || (i % json_array_length(w)) || ']') FROM n,
  (SELECT '["病院","東京","南の島","山奥","パリ","宇宙","お城","商店街","海の底","図書館"]' AS w);

CREATE TABLE PreJob (id INTEGER PRIMARY KEY, bad TEXT NOT NULL, normal TEXT NOT NULL, good TEXT NOT NULL);
INSERT INTO PreJob SELECT i,
  json_extract('["ダメな","見習いの","売れない","貧乏な"]', '$[' || (i % 4) || ']'),
  json_extract('["普通の","一人前の","人気の","そこそこの"]', '$[' || (i % 4) || ']'),
  json_extract('["伝説の","天才","世界的な","大金持ちの"]', '$[' || (i % 4) || ']')
FROM n;

-- Special names: any case; a jobId of 0 is an ordinary name.
CREATE TABLE SearchSPName (name TEXT NOT NULL, SPId INTEGER NOT NULL);
INSERT INTO SearchSPName VALUES ('yusha', 1), ('ゆうしゃ', 1), ('d''artagnan', 1), ('nobunaga', 2), ('tarou', 3);

CREATE TABLE SpecialName (id INTEGER PRIMARY KEY, jobId INTEGER NOT NULL, sentence INTEGER NOT NULL,
  status1 TEXT NOT NULL, status2 TEXT NOT NULL, status3 TEXT NOT NULL, endText TEXT NOT NULL);
INSERT INTO SpecialName VALUES
  (1, 7, 1, '勇気', '正義', '伝説', '勇者の 伝説は 今も 語り継がれている'),
  (2, 12, 2, '天下統一', '', '', ''),
  (3, 0, 0, '', '', '', '');
