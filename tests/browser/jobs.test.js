// Browsertests der Beispiel-Website: je Aufgabe ein kurzer Durchgang, wie ein Benutzer klickt.
// Die Tests laufen nacheinander auf einer Website und bauen aufeinander auf (angemeldet: mmuster).
const { test, before, after } = require('node:test');
const assert = require('node:assert/strict');
const { starteSite, starteBrowser, klick, mails } = require('./site');

const jahr = new Date().getFullYear();
let site, browser, seite;

before(async () => {
  site = await starteSite(Number(process.env.DF_TEST_PORT || 8090));
  browser = await starteBrowser();
  seite = await browser.newPage();
});

after(async () => {
  site.stop();
  await browser.close();
});

const sichtbar = (id) => seite.isVisible(`[id$=${id}]`);
const text = (id) => seite.textContent(`[id$=${id}]`);
const aktiv = (id) => seite.getAttribute(`[id$=${id}]`, 'class').then((c) => c.includes('aktiv'));
// Datenzeilen einer Tabelle ohne Kopf- und Blätterzeile
const zeilen = (grid) => seite.$$eval(`[id$=${grid}] > tbody > tr`, (trs) => trs.slice(1).filter((tr) => tr.cells.length > 1)
  .map((tr) => [...tr.cells].map((c) => c.textContent.trim())));

async function fahrt(datum, von, km, hinUndZurueck = false) {
  await seite.fill('[id$=inputDatum]', datum);
  await seite.fill('[id$=inputVon]', von);
  await seite.fill('[id$=inputNach]', 'Ziel ' + von);
  await seite.fill('[id$=inputStreckeEinfach]', String(km));
  await seite.setChecked('[id$=cbxGesamt]', hinUndZurueck);
  await klick(seite, '[id$=imgSaveDienstfahrt]');
}

test('Öffnen ohne Einstellungen erzwingt die Einstellungsseite', async () => {
  await seite.goto(site.url + 'Dienstfahrten.aspx');
  assert.ok(await sichtbar('InputVorname'));
  assert.ok(await aktiv('konfDiv'));
});

test('ohne Einstellungen führt jedes Menü zu den Einstellungen', async () => {
  await klick(seite, 'text=Dienstfahrtenliste');
  assert.ok(await sichtbar('InputVorname'));
  assert.ok(await aktiv('konfDiv'));
});

test('Einstellungen: Vorbelegung, Prüfung, Speichern und erneutes Öffnen', async () => {
  assert.equal(await seite.inputValue('[id$=InputNachname]'), 'Muster');
  assert.equal(await seite.inputValue('[id$=InputVorname]'), 'Max');
  assert.equal(await seite.inputValue('[id$=InputAbt]'), 'Vertrieb');
  await seite.fill('[id$=InputVorname]', '');
  await seite.fill('[id$=InputPersNum]', 'abc');
  await seite.fill('[id$=peopleEmpfaenger]', 'niemand');
  await klick(seite, 'input[value=Speichern]');
  for (const id of ['lblinputVornameError', 'lblinputPersNumError', 'lblinputEmpfaengerError']) assert.ok(await sichtbar(id), id);
  assert.ok(!(await sichtbar('lblinputNachnameError')));

  await seite.fill('[id$=InputVorname]', 'Max');
  await seite.fill('[id$=InputPersNum]', '4711');
  await seite.fill('[id$=peopleEmpfaenger]', 'eerika');
  await seite.check('[id$=chbxKopie]');
  await klick(seite, 'input[value=Speichern]');
  assert.ok(await sichtbar('inputVon'), 'nach dem ersten Speichern die Dienstfahrtseite');

  await klick(seite, 'text=Einstellungen');
  assert.equal(await seite.inputValue('[id$=InputPersNum]'), '4711');
  assert.equal(await seite.inputValue('[id$=peopleEmpfaenger]'), 'eerika');
  await seite.fill('[id$=InputOrt]', 'Kassel');
  await klick(seite, 'input[value=Speichern]');
  assert.ok(await sichtbar('InputVorname'), 'nach dem Ändern bleibt die Einstellungsseite');
  assert.equal(await text('lblKonfInfo'), 'Die Daten wurden gespeichert.');
});

test('das Menü wechselt die Seiten und markiert den Eintrag', async () => {
  await klick(seite, 'text=Dienstfahrtenliste');
  assert.ok(await sichtbar('grdDienstfahrtListe') || await sichtbar('lblSummierteStrecke'));
  assert.ok(await aktiv('dlDiv'));
  assert.ok(!(await aktiv('konfDiv')));
  await klick(seite, 'text=Dienstfahrt erfassen');
  assert.ok(await sichtbar('inputVon'));
  assert.ok(await aktiv('dfDiv'));
});

test('Dienstfahrt erfassen: Prüfung, eingegebenes Datum, Hin- und Rückfahrt', async () => {
  await seite.fill('[id$=inputDatum]', '');
  await seite.fill('[id$=inputStreckeEinfach]', 'abc');
  await klick(seite, '[id$=imgSaveDienstfahrt]');
  for (const id of ['lblinputDatumError', 'lblinputVonError', 'lblinputNachError', 'lblinputStreckeEinfachError']) assert.ok(await sichtbar(id), id);
  assert.equal(await seite.inputValue('[id$=inputStreckeEinfach]'), 'abc', 'die Eingabe bleibt stehen');

  await fahrt(`03.02.${jahr}`, 'Kassel', 35, true);
  assert.deepEqual(await zeilen('grdDienstfahrtenAktuell'), [['', `03.02.${jahr}`, 'Kassel', 'Ziel Kassel', '35', '70']]);
  assert.equal(await text('lbldfSummierteStrecke'), '70');
});

test('Favoriten: speichern, sortieren, als einfache Fahrt laden, löschen', async () => {
  for (const [von, km] of [['Fulda', 20], ['Alsfeld', 15]]) {
    await seite.fill('[id$=inputVon]', von);
    await seite.fill('[id$=inputNach]', 'Gießen');
    await seite.fill('[id$=inputStreckeEinfach]', String(km));
    await klick(seite, '[id$=_Favorit]');
  }
  assert.deepEqual((await zeilen('grdFavoriten')).map((z) => z.slice(1, 5)), [['Fulda', 'Gießen', '20', '20'], ['Alsfeld', 'Gießen', '15', '15']]);
  await klick(seite, '[id$=grdFavoriten] a:text-is("Von")');
  assert.deepEqual((await zeilen('grdFavoriten')).map((z) => z[1]), ['Alsfeld', 'Fulda']);

  await klick(seite, '[id$=grdFavoriten] tr:has-text("Fulda") [id*=imgbtnGetDienstfahrt]');
  assert.equal(await seite.inputValue('[id$=inputVon]'), 'Fulda');
  assert.equal(await seite.inputValue('[id$=inputStreckeEinfach]'), '20');
  assert.ok(!(await seite.isChecked('[id$=cbxGesamt]')), 'eine einfache Fahrt bleibt einfach');

  await klick(seite, '[id$=grdFavoriten] tr:has-text("Fulda") [id*=imgbtnDelFavorit]');
  assert.deepEqual((await zeilen('grdFavoriten')).map((z) => z[1]), ['Alsfeld']);
});

test('Dienstfahrt in der Tabelle der Dienstfahrtseite löschen', async () => {
  await fahrt(`04.02.${jahr}`, 'Löschen', 5);
  assert.equal((await zeilen('grdDienstfahrtenAktuell')).length, 2);
  await klick(seite, `[id$=grdDienstfahrtenAktuell] tr:has-text("Löschen") [id*=imgbtnDelDienstfahrt]`);
  assert.deepEqual((await zeilen('grdDienstfahrtenAktuell')).map((z) => z[2]), ['Kassel']);
});

test('Senden von der Dienstfahrtseite an Empfänger und Kopie', async () => {
  assert.equal(await seite.inputValue('[id$=btndfVerschicken]'), 'Dienstfahrten senden an Empfänger, Erika, Personal');
  await klick(seite, '[id$=btndfVerschicken]');
  assert.equal(await text('lbldfbtnVerschickenInfo'), 'Die Dienstfahrten wurden verschickt.');
  assert.equal((await zeilen('grdDienstfahrtenAktuell')).length, 0);
  const [mail] = mails(site.ordner);
  assert.match(mail, /erika\.empfaenger@example\.org/);
  assert.match(mail, /max\.muster@example\.org/);
  assert.match(mail, /Kassel/);
  assert.match(mail, /<strong>70 km<\/strong>/);
});

test('Liste: Zeiträume, Verschickte, eigener Zeitraum, Senden, Löschen', async () => {
  const monat = String(new Date().getMonth() + 1).padStart(2, '0');
  await klick(seite, 'text=Dienstfahrt erfassen');
  await fahrt(`05.02.${jahr}`, 'Februar', 10);
  await fahrt(`06.${monat}.${jahr}`, 'Heute', 7);
  await fahrt(`05.05.${jahr - 1}`, 'Vorjahr', 3);
  await fahrt(`05.05.${jahr + 1}`, 'Folgejahr', 4);
  await klick(seite, 'text=Dienstfahrtenliste');
  assert.ok(await aktiv('amDiv'));
  assert.deepEqual((await zeilen('grdDienstfahrtListe')).map((z) => z[1]), ['Heute']);

  const erwartet = { aj: 2, aq: null, q1: 1, q2: 0, q3: 0, q4: null, hj1: 1, hj2: null, q4vj: 0, vj: 1, q1nj: 0, nj: 1, am: 1, feb: 1, jan: 0 };
  const eigene = { vj: 'Vorjahr', nj: 'Folgejahr' };
  const keys = ['aj', 'aq', 'am', 'q1', 'q2', 'q3', 'q4', 'hj1', 'hj2', 'q4vj', 'vj', 'q1nj', 'nj', 'jan', 'feb', 'mrz', 'apr', 'mai', 'jun', 'jul', 'aug', 'sep', 'okt', 'nov', 'dez'];
  for (const key of keys) {
    await klick(seite, `[id$=_${key}Div] a`);
    assert.ok(await aktiv(`_${key}Div`), key);
    assert.ok(await sichtbar('chbxVersand'), `${key}: die Listenseite bleibt`);
    const liste = (await zeilen('grdDienstfahrtListe')).map((z) => z[1]);
    if (erwartet[key] != null) assert.equal(liste.length, erwartet[key], key);
    if (eigene[key]) assert.deepEqual(liste, [eigene[key]], key);
  }

  await klick(seite, '[id$=ajDiv] a');
  assert.equal(await text('lblSummierteStrecke'), '17');
  assert.ok(await seite.isEnabled('[id$=btnVerschicken]'));
  await klick(seite, '[id$=chbxVersand]');
  assert.deepEqual((await zeilen('grdDienstfahrtListe')).map((z) => z[1]).sort(), ['Februar', 'Heute', 'Kassel']);
  await klick(seite, '[id$=chbxVersand]');

  await klick(seite, 'input[value="Zeitraum anzeigen"]');
  assert.equal(await text('lblCustomZeitraumInfo'), 'Bitte ein gültiges Startdatum eingeben.');
  await seite.fill('[id$=inputDatumStart]', `10.02.${jahr}`);
  await seite.fill('[id$=inputDatumEnde]', `01.02.${jahr}`);
  await klick(seite, 'input[value="Zeitraum anzeigen"]');
  assert.equal(await text('lblCustomZeitraumInfo'), 'Bitte ein gültiges Enddatum nach dem Startdatum eingeben.');
  await seite.fill('[id$=inputDatumStart]', `01.02.${jahr}`);
  await seite.fill('[id$=inputDatumEnde]', `10.02.${jahr}`);
  await klick(seite, 'input[value="Zeitraum anzeigen"]');
  assert.deepEqual((await zeilen('grdDienstfahrtListe')).map((z) => z[1]), ['Februar']);

  await klick(seite, '[id$=btnVerschicken]');
  assert.equal(await text('lblbtnVerschickenInfo'), 'Die Dienstfahrten wurden verschickt.');
  assert.equal(mails(site.ordner).filter((m) => /Februar/.test(m)).length, 1);
  assert.equal((await zeilen('grdDienstfahrtListe')).length, 0);

  await klick(seite, '[id$=amDiv] a');
  await klick(seite, '[id$=grdDienstfahrtListe] [id*=imgbtnDelDienstfahrt]');
  assert.equal((await zeilen('grdDienstfahrtListe')).length, 0);
  assert.ok(!(await seite.isEnabled('[id$=btnVerschicken]')));
});

test('Liste: Blättern und Sortieren', async () => {
  await klick(seite, 'text=Dienstfahrt erfassen');
  for (let tag = 1; tag <= 11; tag++) await fahrt(`${String(tag).padStart(2, '0')}.03.${jahr}`, `Ort${String(tag).padStart(2, '0')}`, tag);
  await klick(seite, 'text=Dienstfahrtenliste');
  await klick(seite, '[id$=mrzDiv] a');
  assert.equal((await zeilen('grdDienstfahrtListe')).length, 10);
  await klick(seite, '[id$=grdDienstfahrtListe] a:text-is("2")');
  assert.deepEqual((await zeilen('grdDienstfahrtListe')).map((z) => z[1]), ['Ort11']);
  await klick(seite, '[id$=grdDienstfahrtListe] a:text-is("1")');
  await klick(seite, '[id$=grdDienstfahrtListe] a:text-is("Von")');
  await klick(seite, '[id$=grdDienstfahrtListe] a:text-is("Von")');
  assert.equal((await zeilen('grdDienstfahrtListe'))[0][1], 'Ort11');
  assert.equal(await text('lblSummierteStrecke'), '66');
});

test('das Listen-Webpart allein zeigt die Listenseite', async () => {
  await seite.goto(site.url + 'DienstfahrtenListe.aspx');
  assert.ok(await aktiv('amDiv'));
  await klick(seite, '[id$=mrzDiv] a');
  assert.ok(await aktiv('mrzDiv'));
  assert.equal(await text('lblSummierteStrecke'), '66');
});

test('ohne das Feature zeigt das Webpart den Hinweis', async () => {
  const ohne = await starteSite(Number(process.env.DF_TEST_PORT || 8090) + 2, { DF_FEATURE: 'false' });
  try {
    const seite2 = await browser.newPage();
    await seite2.goto(ohne.url + 'Dienstfahrten.aspx');
    assert.match(await seite2.textContent('body'), /Please activate Site-Feature 'Dienstfahrten Listen'/);
  } finally {
    ohne.stop();
  }
});
