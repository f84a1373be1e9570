// Stand-in for the Appium server, since no real one can drive a stand-in phone. Appium.WebDriver
// starts it as "node main.js --address A --port P"; it listens on 127.0.0.1:P, answers
// GET /status and POST /session, and writes each new session's capabilities to
// appium-session.json in its working directory.
const http = require('http');
const fs = require('fs');

const args = process.argv.slice(2);
const port = Number(args[args.indexOf('--port') + 1] || 4723);
let sessions = 0;

http.createServer((request, response) => {
  let body = '';
  request.on('data', (chunk) => { body += chunk; });
  request.on('end', () => {
    console.log(request.method, request.url, body);
    let value = null;
    if (request.method === 'GET' && request.url.endsWith('/status')) {
      value = { ready: true, message: 'The stand-in is ready' };
    } else if (request.method === 'POST' && request.url.endsWith('/session')) {
      const capabilities = JSON.parse(body).capabilities;
      fs.writeFileSync('appium-session.json', JSON.stringify(capabilities));
      value = { sessionId: 'session-' + ++sessions, capabilities: capabilities.alwaysMatch || {} };
    }
    response.writeHead(value ? 200 : 404, { 'Content-Type': 'application/json; charset=utf-8' });
    response.end(JSON.stringify({ value: value || { error: 'unknown command', message: request.url } }));
  });
}).listen(port, '127.0.0.1');
